/*
 * Shows errors in a modal error box, built either from a format string with arguments or from an
 * exception. An EDocException's message is shown as is; any other exception except
 * ThreadAbortException is reported through eDocUtil.ReportException and shown as the
 * UnexpectedError text carrying the returned report id. Every message goes through ShowMessage,
 * which moves to the owner's UI thread when needed, and any exception inside Handle is swallowed.
 */
using System;
using System.Windows.Forms;

namespace DorreTor.eDoc
{
    public class Errors
    {
        /// <summary>
        /// Обработка обычного исключения - с локализованным сообщением
        /// </summary>
        /// <param name="owner">Владелец</param>
        /// <param name="funcName">Имя операции</param>
        /// <param name="msg">Сообщение</param>
        /// <param name="p">Параметры сообщения</param>
        public static void Handle(System.Windows.Forms.Form owner, string funcName, string msg, params string[] p)
        {
            try
            {
                // The message is formatted with p before display.
                msg = Util.SafeFormat(msg, p);

                ShowMessage(owner, msg, funcName);
            }
            catch { }
        }

        public static void Handle(System.Windows.Forms.Form owner, string funcName, System.Exception exp)
        {
            try
            {
                string msg = exp.Message;

                    if (exp is DorreTor.eDocLib.EDocException)
                    {
                        ShowMessage(owner, msg, funcName);
                    }
                    else
                    {
                        if (!(exp is System.Threading.ThreadAbortException)) 
                        {
                            // не показываем сообщений об abort - это нормальное исключение при закрытии формы/программы
                            string reportID = DorreTor.eDocLib.eDocUtil.ReportException(exp.ToString());

                            // The id returned by ReportException is inserted into the
                            // UnexpectedError text.
                            msg = String.Format(Strings.UnexpectedError, reportID);

                            ShowMessage(owner, msg, funcName);
                        }
                    }
            }
            catch { }
        }

        private delegate void ShowMessagePtr(System.Windows.Forms.Form owner, string msg, string title);

        private static void ShowMessage(System.Windows.Forms.Form owner, string msg, string title)
        {
            Splash.MustHide();

            // Invoke blocks and re-enters this method on the owner's thread, where InvokeRequired
            // is false and the box is shown; a null owner shows an unowned box on the calling
            // thread.
            if (owner != null && owner.InvokeRequired)
            {
                owner.Invoke(new ShowMessagePtr(ShowMessage), new object[] { owner, msg, title });
            }
            else
            {
        
                MessageBox.Show(owner, msg, title,
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
