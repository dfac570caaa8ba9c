/*
 * Turns a message number into error text and shows it in a modal MessageForm with a stop icon and
 * a single OK button, returning that form's result.
 */
using System.Windows.Forms;
using Seagull.Security.Configuration.Properties;

namespace Seagull.Security.Configuration
{
    /// <summary>
    /// Error messages of the security configuration, shown in the security message form.
    /// </summary>
    internal static class SecurityMessage
    {
        public enum MsgNum
        {
            E1004_MethodThrewException = 1004
        }

        public static DialogResult Show(MsgNum msgNum, string[] args)
        {
            string text;

            switch (msgNum)
            {
                case MsgNum.E1004_MethodThrewException:
                // Any value, listed or not, takes this branch: the args fill the placeholders of
                // ErrorInvalidFormat.
                default:
                    text = string.Format(Resources.ErrorInvalidFormat, args);
                    break;
            }

            using (MessageForm form = new MessageForm(MessageBoxIcon.Hand, MessageForm.CustomMessageBoxButtons.OK, Resources.SecurityCenterName, text))
            {
                return form.ShowDialog();
            }
        }
    }
}
