// A plain stand-in for the China Mobile billing SDK. It never takes money: every bill answers
// status 3 (not paid) unless a test sets status to "1" (paid).
namespace pay
{
    public class CmBillingAndroid
    {
        public static readonly CmBillingAndroid Instance = new CmBillingAndroid();
        public string status = "3";

        public void InitializeApp()
        {
        }

        // Answers as the SDK does, by sending "0|status|billingIndex||cpParam" to the named object's method.
        public void DoBilling(bool useSms, bool isRepeated, string billingIndex, string cpParam, string gameObjectName, string callbackName)
        {
            string result = "0|" + status + "|" + billingIndex + "||" + cpParam;
            UnityEngine.GameObject.Find(gameObjectName).SendMessage(callbackName, result);
        }

        public void ExitWithUI()
        {
            UnityEngine.Application.Quit();
        }
    }
}
