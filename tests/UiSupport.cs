/*
 * Runs form tests on one long-lived STA background thread that takes work from a static queue, so
 * every test's UI code runs on the same thread. Each Run creates a Ui whose 50 ms Windows Forms
 * timer scans the open forms. It answers message boxes through Answer, records their text and can
 * cancel the progress dialog. The test thread waits up to two minutes and rethrows any exception
 * from the body. Reflection helpers read private fields of FormInsertLabel and call its private
 * methods.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace InsertLabel.Tests
{
    /// <summary>
    /// 画面のテスト: ひとつの STA スレッドで動かし、メッセージボックスにはタイマーから答える
    /// </summary>
    internal sealed class Ui
    {
        /// <summary>
        /// The queue is static so all Run calls share one consumer thread. The thread is created on
        /// first use and, as a background thread, does not keep the process alive.
        /// </summary>
        private static readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        private static Thread thread;

        /// <summary>答えたメッセージの本文</summary>
        public readonly List<string> Messages = new List<string>();
        /// <summary>メッセージへの答え（既定は Yes / OK）</summary>
        public Func<string, DialogResult> Answer = text => DialogResult.Yes;
        /// <summary>進捗ダイアログが出たらキャンセルを押す</summary>
        public bool CancelProgress;
        public FormInsertLabel Form;

        /// <summary>UI スレッドで本体を動かす</summary>
        public static void Run(Action<Ui> body)
        {
            if (thread == null)
            {
                thread = new Thread(() => { foreach (Action a in queue.GetConsumingEnumerable()) a(); }) { IsBackground = true };
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start();
            }
            Exception error = null;
            ManualResetEvent done = new ManualResetEvent(false);
            queue.Add(() =>
            {
                Ui ui = new Ui();
                // The timer fires only while messages are pumped on this thread, such as inside a
                // modal message box or DoEvents. Those are the moments when dialogs need
                // answering.
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
                timer.Tick += ui.Tick;
                timer.Start();
                try
                {
                    body(ui);
                }
                catch (Exception e)
                {
                    error = e;
                }
                finally
                {
                    timer.Dispose();
                    // Disposing the form here removes it even when the body threw, so no window
                    // carries over to the next test on this thread.
                    if (ui.Form != null) ui.Form.Dispose();
                    done.Set();
                }
            });
            // A body stuck on an unanswered dialog fails after two minutes instead of hanging the
            // test run.
            Assert.True(done.WaitOne(TimeSpan.FromMinutes(2)), "画面のテストが終わらない");
            // ExceptionDispatchInfo keeps the original stack trace when the exception is rethrown
            // on the test thread.
            if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
        }

        /// <summary>
        /// Holds the forms already handled, so each dialog is answered or cancelled once even
        /// though several ticks see it.
        /// </summary>
        private readonly HashSet<Form> answered = new HashSet<Form>();

        private void Tick(object sender, EventArgs e)
        {
            // ToList copies the collection first, because closing a dialog can change OpenForms
            // during the loop.
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                if (answered.Contains(f) || !f.Visible) continue;
                // The message box is matched by its type name, and its text is read from the
                // private field msgbox_text of that implementation.
                if (f.GetType().Name == "MessageBoxForm")
                {
                    answered.Add(f);
                    string text = (string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
                    Messages.Add(text);
                    // Setting DialogResult on the modal box closes it and makes the waiting call
                    // return that value. With the default Answer, every box gets Yes.
                    f.DialogResult = Answer(text);
                }
                else if (f is FormProgress && CancelProgress)
                {
                    answered.Add(f);
                    Get<Button>(f, "btnCancel").PerformClick();
                }
            }
        }

        /// <summary>見本を開いたメイン画面</summary>
        public FormInsertLabel Open(string file)
        {
            // DwFilePath is set before Show, and DoEvents then processes the messages queued while
            // showing the form before the test goes on.
            Form = new FormInsertLabel { DwFilePath = file };
            Form.Show();
            Application.DoEvents();
            return Form;
        }

        public T Get<T>(string field)
        {
            return Get<T>(Form, field);
        }

        public static T Get<T>(object owner, string field)
        {
            // Only fields declared on the owner's runtime type are searched; a private field of a
            // base class is not found this way.
            return (T)owner.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        public void Call(string method, params object[] args)
        {
            try
            {
                typeof(FormInsertLabel).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Form, args);
            }
            catch (TargetInvocationException e)
            {
                // Unwraps the reflection wrapper and rethrows the method's own exception with its
                // original stack trace.
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        public void Click(string field)
        {
            object item = Get<object>(field);
            // Menu and toolbar entries are clicked as ToolStripItem; anything else is cast to
            // Button.
            if (item is ToolStripItem) ((ToolStripItem)item).PerformClick();
            else ((Button)item).PerformClick();
        }

        public DataGridView Grid
        {
            get { return Get<DataGridView>("dgvLabel"); }
        }

        /// <summary>表の行 (ページ, テキスト)</summary>
        public List<Tuple<object, object>> Rows()
        {
            List<Tuple<object, object>> rows = new List<Tuple<object, object>>();
            foreach (DataGridViewRow r in Grid.Rows)
            {
                // Skips the empty new row at the bottom. Each entry holds the first two cell
                // values, page then text, exactly as stored.
                if (!r.IsNewRow) rows.Add(Tuple.Create(r.Cells[0].Value, r.Cells[1].Value));
            }
            return rows;
        }
    }
}
