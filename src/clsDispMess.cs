using System;
using System.Windows.Forms;
using System.Threading;

namespace rz30PlgConvOne
{
    /// <summary>
    /// Runs frmMess on its own STA thread so the dialog keeps painting while the caller works.
    /// Every update from outside goes through Invoke, which blocks until the dialog thread has
    /// applied it.
    /// </summary>
    public class clsDispMess
    {

        private frmMess frm;
        private bool canceled
        {
            get
            {
                lock (canceledSyncObject)
                {
                    return _canceled;
                }
            }
            set
            {
                lock (canceledSyncObject)
                {
                    _canceled = value;
                }
            }
        }

        bool showed = false;
        private volatile bool _canceled = false;
        private readonly object canceledSyncObject = new object();
        private bool closing = false;

        public frmMess getForm
        {
            get { return this.frm; }
        }

        private string _title = "進行状況";

        public string Title
        {
            get { return _title; }
            set
            {
                _title = value;
                if (frm != null)
                {
                    frm.Invoke(new MethodInvoker(delegate()
                    {
                        this.SetTitle();
                    }));
                }
            }
        }

        private string _scrtitle = "レセプト個別データ変換処理中！";

        public string ScrTitle
        {
            get { return _scrtitle; }
            set
            {
                _scrtitle = value;
                if (frm != null)
                {
                    frm.Invoke(new MethodInvoker(delegate()
                    {
                        this.SetScrTitle();
                    }));
                }
            }
        }
        private string _message = "";

        public string Message
        {
            get { return _message; }
            set
            {
                _message = value;
                if (frm != null)
                {
                    // Each new message also activates the dialog, bringing it to the front.
                    frm.Invoke(new MethodInvoker(delegate()
                    {
                        this.SetMessage();
                    }));
                    frm.Invoke(new MethodInvoker(delegate()
                    {
                        frm.Activate();
                    }));
                }
            }
        }

        /// <summary>
        /// Each instance can be shown only once, and a second call throws. The call blocks until
        /// the dialog's first Activated or Shown event, so frm exists and accepts Invoke once this
        /// returns.
        /// </summary>
        public void Show()
        {

            if (showed)
            {
                throw new Exception("ダイアログは一度表示されています。");
            }
            showed = true;

            startEvent = new ManualResetEvent(false);
            trd = new Thread(new ThreadStart(Run));
            // A background thread does not keep the process alive if the dialog is still open at
            // exit.
            trd.IsBackground = true;
            // Windows Forms needs an STA thread.
            trd.SetApartmentState(ApartmentState.STA);
            trd.Start();
            startEvent.WaitOne();

        }


        private ManualResetEvent startEvent;
        private Thread trd;
        private void Run()
        {
            frm = new frmMess();
            frm.Activated += new EventHandler(frm_Activated);
            // Mono raises no Activated without a window manager, and now and then misses it with one.
            frm.Shown += new EventHandler(frm_Activated);

            // Values set before Show are only stored, because frm was still null then, so they are
            // copied in here.
            this.frm.Text = this._title;
            this.frm.txt_Title.Text = this._scrtitle;
            this.frm.txt_Message.Text = this._message;

            frm.ShowDialog();
            frm.Dispose();
        }
        private void SetTitle()
        {
            if (frm != null && !frm.IsDisposed)
            {
                this.frm.Text = this._title;
            }
        }
        private void SetScrTitle()
        {
            if (frm != null && !frm.IsDisposed)
                this.frm.txt_Title.Text = this._scrtitle;
        }
        private void SetMessage()
        {
            if (frm != null && !frm.IsDisposed)
                this.frm.txt_Message.Text = this._message;
        }

        /// <summary>
        /// エラーメッセージ表示
        /// </summary>
        /// <param name="msg"></param>
        public void DispErrMsg(string msg)
        {
            // While the dialog is not open the message is dropped.
            if (frm != null && !frm.IsDisposed)
            {
                frm.Invoke(new MethodInvoker(delegate()
                {
                    frm.dspErrMsg(msg);
                }));
            }
        }

        /// <summary>
        /// 情報メッセージ表示
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public void DispInfoMsg(string msg)
        {
            if (frm != null && !frm.IsDisposed)
            {
                frm.Invoke(new MethodInvoker(delegate()
                {
                    frm.dspInfoMsg(msg);
                }));
            }
        }

        /// <summary>
        /// Closing the form ends ShowDialog, which lets Run dispose the form and return, and the
        /// thread finish.
        /// </summary>
        public void Close()
        {
            closing = true;
            if (frm != null && !frm.IsDisposed)
            {
                frm.Invoke(new MethodInvoker(delegate()
                {
                    frm.Close();
                }));
            }
        }

        private void frm_Activated(object sender, EventArgs e)
        {
            // The handler is removed first so that later Activate calls from Message do nothing
            // here; whichever of Activated and Shown comes first releases Show.
            frm.Activated -= new EventHandler(this.frm_Activated);
            startEvent.Set();
        }

    }

}
