using UnityEngine;
using LitJson;

/// <summary>
/// Receives the SDK's callbacks, which it sends to the object carrying UCGameSdk. A successful
/// login starts the account authentication against the auth server UILogin picked: registration
/// when the sign-up window is open, the account and password the login screen took, or else the
/// SDK's own session.
/// </summary>
public class UCCallbackMessage : MonoBehaviour
{
    void OnUCGameSdkCallback(string message)
    {
        UCGameMain.setSdkMessage(message);
        JsonData json = JsonMapper.ToObject(message);
        if ((string)json["callbackType"] != "login" || (int)json["code"] != 0)
        {
            return;
        }
        GameInfo.sid = (string)json["data"];
        string auth = "http://" + GameInfo.auth_server_ip + ":" + GameInfo.auth_server_port + "/";
        if (UILogin.instance.signWindow.activeSelf)
        {
            StartCoroutine(FiveGameMain.SendRegistrationRequest(auth + "register", GameInfo.account, GameInfo.password, FiveGameMain.OnRegistrationResponse));
        }
        else if (!string.IsNullOrEmpty(GameInfo.account))
        {
            StartCoroutine(FiveGameMain.SendAuthenticationRequest(auth + "login", GameInfo.account, GameInfo.password, FiveGameMain.OnAuthenticationResponse));
        }
        else
        {
            WWWForm form = new WWWForm();
            form.AddField("sid", GameInfo.sid);
            StartCoroutine(Net.Authentication(auth + "dispatch.php?p=uc&do=account", form));
        }
    }
}
