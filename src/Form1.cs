using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;

namespace install
{
    public partial class Form1 : Form
    {
        public Form1()
        {
            InitializeComponent();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            #region 解决跳不出协议
            //在HKEY_CLASSES_ROOT新建一个yijianbaoshui项
            RegistryKey key = Registry.ClassesRoot.CreateSubKey("yijianbaoshui");
            //新建立一个项
            RegistryKey shellKey = key.CreateSubKey("shell");
            RegistryKey openKey = shellKey.CreateSubKey("open");
            RegistryKey cmdKey = openKey.CreateSubKey("command");
            key.SetValue("URL Protocol", "");

            String path = Process.GetCurrentProcess().MainModule.FileName;
            cmdKey.SetValue("", "C:\\Program Files\\jalrebex\\yjbs.exe \"%1\"");

            //创建文件夹
            string datePath = "C:\\Program Files\\jalrebex";
            if (!Directory.Exists(datePath))
            {
                Directory.CreateDirectory(datePath);
            }
            FileInfo source = new FileInfo("yjbs.exe");
            FileInfo source2 = new FileInfo("AutoUpdate.exe");
            FileInfo source3 = new FileInfo("Local.xml");

            if (source.Exists == true)
            {
                FileInfo targetfile1 = new FileInfo("C:\\Program Files\\jalrebex\\yjbs.exe");
                FileInfo targetfile2 = new FileInfo("C:\\Program Files\\jalrebex\\AutoUpdate.exe");
                FileInfo targetfile3 = new FileInfo("C:\\Program Files\\jalrebex\\Local.xml");

                if (targetfile1.Exists)//存在
                {
                    File.Delete("C:\\Program Files\\jalrebex\\yjbs.exe");
                    source.CopyTo("C:\\Program Files\\jalrebex\\yjbs.exe");
                }
                else
                {
                    source.CopyTo("C:\\Program Files\\jalrebex\\yjbs.exe");
                }

                if (targetfile2.Exists)//存在
                {
                    File.Delete("C:\\Program Files\\jalrebex\\AutoUpdate.exe");
                    source2.CopyTo("C:\\Program Files\\jalrebex\\AutoUpdate.exe");
                }
                else
                {
                    source2.CopyTo("C:\\Program Files\\jalrebex\\AutoUpdate.exe");
                }

                if (targetfile3.Exists)//存在
                {
                    File.Delete("C:\\Program Files\\jalrebex\\Local.xml");
                    source3.CopyTo("C:\\Program Files\\jalrebex\\Local.xml");
                }
                else
                {
                    source3.CopyTo("C:\\Program Files\\jalrebex\\Local.xml");
                }
            }
            #endregion

            MessageBox.Show("安装成功，请在网页点击本地申报进行报税！");
            Application.Exit();
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            //------------------------------------------------检测更新
            string url = "http://update.example/banben.php";
            System.Net.WebRequest wReq = System.Net.WebRequest.Create(url);
            System.Net.WebResponse wResp = wReq.GetResponse();
            System.IO.StreamReader reader = new System.IO.StreamReader(wResp.GetResponseStream(), Encoding.UTF8);
            string res = reader.ReadToEnd();//返回服务器最新版本
            int otherMAC = 0;//服务器
            otherMAC = Convert.ToInt32(res);
            int thisMac = 1027;//本地
            reader.Close();
            reader.Dispose();
            wResp.Close();
            if (thisMac != otherMAC)//本地==服务器处理,else提示更新
            {
                Process.Start("AutoUpdate.exe");
                Application.Exit();//退出当前窗体
            }
        }
    }
}
