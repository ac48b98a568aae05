// Stands in for the suite's message catalogue (WMsg): no catalogue exists, so a message is its code.
namespace WMsg
{
    public class MsgManager
    {
        public static string GetMessage(string sCode)
        {
            return sCode;
        }
    }
}
