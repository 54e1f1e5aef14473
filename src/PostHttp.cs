/*
 * On start, fetches a JSON document over HTTPS when the WordKey preference is empty. If its code
 * is 200, its msg is success and its data is non-empty, it stores the Base64-decoded data as
 * WordKey. Awake installs a process-wide certificate validation callback that the request then
 * uses. GetHttp also sets global ServicePointManager options before making a blocking call.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Net;
using System.Text;
using UnityEngine.UI;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using LitJson;
using System;

public class PostHttp : MonoBehaviour {
	//通用参数
	void Awake()
	{
        //验证服务器证书回调，自动验证
        ServicePointManager.ServerCertificateValidationCallback =
            new RemoteCertificateValidationCallback(MyRemoteCertificateValidationCallback);
    }

    // Use this for initialization
    void Start () {
        // GetString returns an empty string for a key never saved, so the fetch runs on each start
        // until a value is stored.
        if (PlayerPrefs.GetString("WordKey") == string.Empty || PlayerPrefs.GetString("WordKey") == null)
        {
            StartCoroutine("GetHttp");
        }
		 
	}
    IEnumerator GetHttp()
    {
        //向服务器发送请求并接收
        HttpWebRequest request = WebRequest.Create("https://www.wordsource.example/channel/app/words.json") as HttpWebRequest;

        //安全协议
        ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
        //证书吊销列表检查功能
        ServicePointManager.CheckCertificateRevocationList = true;
        //连接限制
        ServicePointManager.DefaultConnectionLimit = 100;
        //Expect: 100-Continue握手
        ServicePointManager.Expect100Continue = false;

        //响应
        HttpWebResponse response = (HttpWebResponse)request.GetResponse();
        Stream stream = response.GetResponseStream();
        string result = string.Empty;
        using (StreamReader sr = new StreamReader(stream))
        {
            //响应结果
            result = sr.ReadToEnd();
        }
        Debug.Log(result);
        ChangeJsonString(result);
        yield return result;
    }
    //验证服务器证书回调，自动验证
    public bool MyRemoteCertificateValidationCallback(System.Object sender,
        X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
    {
        bool isOk = true;
        // Rejects at once on a host name mismatch or a missing certificate; other errors are
        // examined per chain status.
        if ((sslPolicyErrors & (SslPolicyErrors.RemoteCertificateNameMismatch | SslPolicyErrors.RemoteCertificateNotAvailable)) != SslPolicyErrors.None)
        {
            return false;
        }
        // If there are errors in the certificate chain, look at each error to determine the cause.
        if (sslPolicyErrors != SslPolicyErrors.None)
        {
            // Skips entries that are only RevocationStatusUnknown. Any other entry rebuilds the
            // chain with online revocation checks over the entire chain, a one-minute timeout and
            // unknown revocation ignored. One failed build rejects the certificate; with no errors
            // the result stays true.
            for (int i = 0; i < chain.ChainStatus.Length; i++)
            {
                if (chain.ChainStatus[i].Status == X509ChainStatusFlags.RevocationStatusUnknown)
                {
                    continue;
                }
                chain.ChainPolicy.RevocationFlag = X509RevocationFlag.EntireChain;
                chain.ChainPolicy.RevocationMode = X509RevocationMode.Online;
                chain.ChainPolicy.UrlRetrievalTimeout = new TimeSpan(0, 1, 0);
                chain.ChainPolicy.VerificationFlags = X509VerificationFlags.IgnoreEndRevocationUnknown
                    | X509VerificationFlags.IgnoreCertificateAuthorityRevocationUnknown
                    | X509VerificationFlags.IgnoreRootRevocationUnknown
                    | X509VerificationFlags.IgnoreCtlSignerRevocationUnknown;
                bool chainIsValid = chain.Build((X509Certificate2)certificate);
                if (!chainIsValid)
                {
                    isOk = false;
                    break;
                }
            }
        }
        return isOk;
    }
    // Update is called once per frame
    void Update () {
		 
	}
    //主程
    private void ChangeJsonString(string json)
    {
        JsonData jsonData = JsonMapper.ToObject(json);
        // Values are compared as text, so code must read exactly "200" and msg "success".
        string code = jsonData["code"].ToString();
        string msg = jsonData["msg"].ToString();
        string data = jsonData["data"].ToString();
        Debug.Log(code);
        Debug.Log(msg);
        Debug.Log(data);
        if (code == "200" && msg == "success"&& data!=string.Empty)
        {
            Debug.Log("获取成功");
            PlayerPrefs.SetString("WordKey",UnBase64String(data));

        }
    }
    //BASE64解密
    private string UnBase64String(string value)
    {
        // The data must be valid Base64; the decoded bytes are read as UTF-8.
        byte[] bytes = Convert.FromBase64String(value);
        return System.Text.Encoding.UTF8.GetString(bytes);
    }
}
