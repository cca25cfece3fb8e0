/*
 * Android startup: after the base settings, it decodes and decrypts a purchase key to set up
 * in-app purchasing, then does the same for certificate data that it passes to SSL verification
 * for the game server.
 */
using System;
using UnityEngine;

public class PlayerSetting_Android : IPlayerSetting
{
    private const string cryptKey = "<CRYPT_KEY>";
    private const string cryptSSLKey = "<CRYPT_SSL_KEY>";
    
    public override void execute ()
	{
		base.execute();

        byte[] data = null;
        string key = null;
        string e = "<ENCRYPTED_IAP_KEY_BASE64>";
        // Builds whose bundle identifier contains this marker use a different encrypted payload.
        if (LoaderSetting.instance.android_bundleIdentifier.Contains("gbs2")) {
            e =
                "<ENCRYPTED_IAP_KEY_GBS2_BASE64>";
        }
        
        string f =
               "7kFc4HVK7oIGL7WlYZ4m5aESKIuMwlLupkDdx27ugKnrpIotK4mhBA7fdJGMsx0RrtwItYk3VRfs5nGb3Ej4GEwCeFXsU62RxOM6fLdxKPDrFpySyY4uIfOUQPQ+IsRJIRX1YySPmD9iQrgKQPjtDFvH0wxSiFS4Nhd5iY/L7O9ZRFcOjRDsOGJhv6TRX0hvx3ZPotyPI0DO/oBLqMMqjDamApepZpUyjJBgMPWOY6SErthZKvbqE6gPHt3N8Ua/9rRsQtWYaJbHCIsUtwzbHAcUTbCjU8jSIcTusMid0JvuYgDQocEZ5nTFwq8BTKWRprIACvRFJavYOeQbr1m2AXTm9IG6mKVnDROoAAs3NVbLurezZf18vSw04U4BPS8Qae/mslSE";
               
        //--- TicktetID ---
        data = System.Convert.FromBase64String(e);        
        // The result is read back from the same array, so decryption works in place.
        PackUtility.cryptDataFromKey(false, data, 0, data.Length, cryptKey, true);        
        // The decrypted bytes are read as UTF-8 text before being passed with GAME_ID.
        key = System.Text.Encoding.UTF8.GetString(data);        
        InAppPurchaseManager.GetInstance().Setup(GAME_ID, key);

        //--- SSLCertificate ---
        
        data = System.Convert.FromBase64String(f);
        PackUtility.cryptDataFromKey(false, data, 0, data.Length, cryptSSLKey, true);
        PluginInterface.VerifySSL(SERVER_URL, data, IsEnableSSLCheck, true);
    }
}
