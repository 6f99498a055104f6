/*
 * Holds values shared across the plugin: a static 団体 object slot, name constants for the rz20 code
 * table and work tables, and the CHKERR switch read by clsCheckData.getError. It also provides
 * helpers that show error and info messages, either as modal MessageBox dialogs or through a
 * clsDispMess progress window.
 */
using System.Windows.Forms;
using rz20simple;

namespace rz30PlgConvOne
{
    class clsCommon
    {
        public static rz20団体 p_obj団体 = null;

        public const string m傷病名コード = "rz20_mレセ電傷病名コード";

        public const string TMP_管理 = "rz20_temp_レセプト取込管理";

        public const string TMP_医科共通 = "rz20_temp_レセプト取込医科共通";

        public const string TMP_保険者 = "rz20_temp_レセプト保険者";

        public const string TMP_医療機関 = "rz20_temp_レセプト取込医療薬局機関";

        public const string TMP_傷病名 = "rz20_temp_レセプト傷病名";

        public const string TMP_診療行為 = "rz20_temp_レセプト診療行為";

        public const string TMP_個別 = "rz20_temp_レセプト個別";

        /// <summary>
        /// Public and writable, and true by default, so data checking runs unless some code sets it
        /// false.
        /// </summary>
        public static bool CHKERR = true;


        /// <summary>
        /// エラーメッセージ表示
        /// </summary>
        /// <param name="msg"></param>
        public static void dspErrMsg(string msg)
        {
            MessageBox.Show(msg, "エラーメッセージ", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        /// <summary>
        /// Routes the message through the progress window, which invokes onto the form's own thread
        /// and does nothing if its form is null or disposed.
        /// </summary>
        public static void dspErrMsg(clsDispMess obj, string msg)
        {
            obj.DispErrMsg(msg);
        }

        /// <summary>
        /// 情報メッセージ表示
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="yesno"></param>
        /// <returns></returns>
        public static DialogResult dspInfoMsg(string msg, bool yesno)
        {
            // With yesno true the caller gets Yes or No back; otherwise the dialog has only an OK
            // button.
            if (yesno)
                return MessageBox.Show(msg, "確認メッセージ", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            else
                return MessageBox.Show(msg, "確認メッセージ", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static void dspInfoMsg2(clsDispMess obj,string msg)
        {
            obj.DispInfoMsg(msg);
        }
    }
}
