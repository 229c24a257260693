/*
 * Form that updates the application by comparing the local and server versions and then launching
 * the main program. A button click reads the server version. If it equals the local one, the form
 * starts cmd and exits. Otherwise it splits the server's file list on '|' and runs UpdateFile on a
 * background thread. UpdateFile fetches each entry from the server base address and saves it under
 * the same relative path in the application directory. It reports progress by setting the shared
 * stats text and calling thr_invoke, which runs UI updates on the form's thread. After every
 * download succeeds, the local version is set to the server's, and IsOk makes the next click
 * launch the program.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.Diagnostics;
namespace Update
{
    public partial class frm_Update : Form
    {
        #region 全局变量

        /// <summary>
        /// XML类
        /// </summary>
        LZ_RWXml lr = new LZ_RWXml();
        /// <summary>
        /// 下载类
        /// </summary>
        LZ_DownFiles ld = new LZ_DownFiles();
        /// <summary>
        /// URL数组
        /// </summary>
        public String[] url = null;
        /// <summary>
        /// 启动参数
        /// </summary>
        public string cmd="CT_Admin.exe";
        /// <summary>
        /// 显示详细信息
        /// </summary>
        public string stats = "";

        /// <summary>
        /// Each file-list entry is appended to this base address to form its download address.
        /// </summary>
        private string http = "http://upgrade.example/app/sys/";
        /// <summary>
        /// Set to true only after every file downloads, so that a later click starts the program
        /// instead of downloading again.
        /// </summary>
        private bool IsOk = false; //检查更新
        /// <summary>
        /// 升级线程
        /// </summary>
        private Thread thr_update;
        #endregion

        public frm_Update()
        {
            
            InitializeComponent();
        }
        /// <summary>
        /// 升级函数
        /// </summary>
        private void UpdateFile()
        {
            stats = "升级中...";
            thr_invoke(5);
            stats = "正在执行自动升级";
            thr_invoke(1);
            stats = "获取到升级信息,准备下载..";
            thr_invoke(1);
            bool IsFail = false; //有文件下载失败
            // url is filled by button1_Click before this thread starts.
            for (int i=0;i<url.Length;i++)
            {
                
                // Entries are relative paths. For example, "a.dll" is fetched from the base
                // address plus "a.dll" and saved as the application directory plus "a.dll".
                string link=AppDomain.CurrentDomain.BaseDirectory+url[i];


                bool IsSuccess;
                try
                {
                    
                    stats = "正在下载" + url[i];
                    // Code 3 shows the message and advances the progress bar by one. Because
                    // Maximum equals the entry count, the bar is full after the last file.
                    thr_invoke(3);
                    IsSuccess = ld.DownFileFromUrl(http + url[i], link);
                    if (IsSuccess)
                    {
                        stats = "下载" + url[i] + "完成";
                        thr_invoke(1);
                    }
                    else
                    { 
                        stats = "下载" + url[i] + "失败";
                        thr_invoke(1); 
                        // One failed file does not stop the loop. The remaining files are still
                        // attempted, but the update as a whole ends as failed.
                        IsFail = true;
                    }
                }
                catch
                {
                    stats = "升级失败";
                    thr_invoke(5);
                    Thread.CurrentThread.Abort();
                }
            }
            if (IsFail)
            {
                stats = "升级失败";
                thr_invoke(5);
                // Returning here skips the version write, so versions still differ and the next
                // click tries the update again.
                return;
            }
            stats = "升级成功";
            thr_invoke(1);
            // Code 6 runs suc, which stores the server version in System.xml and re-enables the
            // button showing the success text.
            thr_invoke(6);
            IsOk = true;
        }
        #region 线程方法调用
        private delegate void myStats();
        /// <summary>
        /// Codes: 1 sets the label, 2 advances the bar, 3 does both, 4 sets the label and resets
        /// the bar, 5 disables the button showing stats, 6 finishes success. Nothing happens when
        /// called from the UI thread. Invoke waits until the UI update is done, so the worker never
        /// changes stats before the previous text has been shown.
        /// </summary>
        private void thr_invoke(int i)
        {
            if (lb_stats.InvokeRequired)
            {
                switch (i)
                { 
                    case 1:
                        this.Invoke(new myStats(lb));
                        break;
                    case 2:
                        this.Invoke(new myStats(BarChange));
                        break;
                    case 3:
                        this.Invoke(new myStats(lb));
                        this.Invoke(new myStats(BarChange));
                        break;
                    case 4:
                        this.Invoke(new myStats(lb));
                        this.Invoke(new myStats(BarMin));
                        break;
                    case 5:
                        this.Invoke(new myStats(butt));
                        break;
                    case 6:
                        this.Invoke(new myStats(suc));
                        break;
                
                }
                
            }
        }
        private void BarMin()
        {
            progressBar_down.Value = progressBar_down.Minimum;
        }
        private void suc()
        {
            // This reads the server version again over the network rather than reusing an earlier
            // value.
            lr.WriteXML(lr.wUpdate(1));
            button1.Enabled = true;
            button1.Text = stats; 
        }
        private void BarChange()
        {
            progressBar_down.Value+=1;
        }
        private void butt()
        {
            button1.Enabled = false;
            button1.Text = stats;
        }
        private void lb()
        {
            lb_stats.Text = stats;
        }
        #endregion
     
        #region 按钮
        private void button1_Click(object sender, EventArgs e)
        {
            // An empty string means the server file could not be read or parsed, whether from a
            // network or a format problem.
            if (lr.wUpdate(1) == "")//判断是否有网络
            {
                MessageBox.Show("读取服务端最新版本失败,请检查网络","提示",MessageBoxButtons.OK,MessageBoxIcon.Stop);
            }
            else
            {
                // This is an exact string comparison, so any difference in version text, not only
                // a newer server version, starts an update.
                if (lr.ReadVer() == lr.wUpdate(1))
                {
                    if (IsOk == false)
                        MessageBox.Show("软件已经是最新版本不需要升级!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    // After a completed update the versions match, so IsOk suppresses the "already
                    // latest" message.
                    Process.Start(cmd);
                    System.Windows.Forms.Application.Exit();
                }
                else
                {

                    if (IsOk == false)
                    {
                        this.url = lr.wUpdate(2).Split('|');
                        // For example, a list of "a.dll|b.exe" gives a Maximum of 2.
                        progressBar_down.Maximum = url.Length;
                        thr_update = new Thread(new ThreadStart(UpdateFile));
                        // As a background thread, it does not keep the process alive once the form
                        // closes.
                        thr_update.IsBackground = true;
                        thr_update.Start();
                    }
                    else {
                        // Reached when the versions still differ after a completed update, for
                        // example if writing System.xml failed.
                        Process.Start(cmd);
                        System.Windows.Forms.Application.Exit();
                    
                    }
                }
            }

        }
        #endregion
        private void frm_Update_Load(object sender, EventArgs e)
        {

        }

    }

}
