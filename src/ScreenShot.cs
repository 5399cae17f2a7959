/*
 * Captures the screen, shows it in a UITexture and posts to social networks. TakeAPicture saves a
 * screenshot at the end of the frame and shows the home object. It waits for the white-out
 * animation, then loads the file, or faildSc if the file is missing, and opens the dialog. Each
 * Post method stores charaNum and type and then starts PostMessage. PostMessage copies c{n}.png
 * from streaming assets into persistent data once and posts the text with that image through
 * SocialConnector.
 */
using UnityEngine;
using System.Collections;

//レベルアップのしーんに書いているけど、ほぼ関係ないです(^ ^)すいません

public class ScreenShot : MonoBehaviour 
{
	[SerializeField] Texture2D faildSc;

	SocialConnector.ServiceType type;

	int charaNum;

	Texture2D lastShot;

	public void shot(UITexture texture)
	{
		StartCoroutine("TakeAPicture",texture);
	}

	IEnumerator TakeAPicture(UITexture texture)
	{
			//スクリーンショットを撮った結果、にしたい
		yield return new WaitForEndOfFrame();

			//スクリーンショットをゲットして画像化して
		Application.CaptureScreenshot("screenshot.png");

		yield return new WaitForEndOfFrame();

		SingletonMonoBehaviourFast<GameManager>.Instance.Home.ShowObject();

			//表示する
        GetComponent<Animation>().Play("WhiteOutAnimation");

        while (GetComponent<Animation>().IsPlaying("WhiteOutAnimation"))
        {
            yield return 0;
        }

        string path = string.Empty;

        // On iOS and Android the screenshot file is written under persistentDataPath; elsewhere it
        // is relative to the working directory.
        switch (Application.platform)
        {
            case RuntimePlatform.IPhonePlayer:
                path = Application.persistentDataPath + "/screenshot.png";
                break;
            case RuntimePlatform.Android:
                path = Application.persistentDataPath + "/screenshot.png";
                break;
            default:
                path = "screenshot.png";
                break;
        }
		if(System.IO.File.Exists(path))
		{
			byte[] image = System.IO.File.ReadAllBytes(path);
			Texture2D tex = new Texture2D(0,0,TextureFormat.RGB24,false);
			tex.LoadImage(image);
			Destroy(lastShot);
			lastShot = tex;

				//で、それをUI画像にセットして・・・
			texture.mainTexture=tex;
		}
		else
		{
			texture.mainTexture =faildSc;
		}

		

		// Keeps the screen's shape at 260 pixels high; e.g. 1920x1080 gives 462x260.
		float aspect=(float)Screen.width / (float)Screen.height;
		texture.SetDimensions((int)(260*aspect), 260);

		SingletonMonoBehaviourFast<GameManager>.Instance.dialog.ShowDialog();
	}

	//「Yes」でFBに投稿する
	public void LevelUPPostFaceBook()
	{
		SingletonMonoBehaviourFast<GameManager>.Instance.dialog.HideDialog();
		PostFaceBook(SingletonMonoBehaviourFast<GameManager>.Instance.getLevel());
	}
	//FBに投稿する
	public void PostFaceBook(int num)
	{
		charaNum=num;
		type = SocialConnector.ServiceType.Facebook;
		StartCoroutine("PostMessage");
	}

	//twitterに投稿する
	public void LevelUPPostTwitter()
	{
		SingletonMonoBehaviourFast<GameManager>.Instance.dialog.HideDialog();
		PostTwitter(SingletonMonoBehaviourFast<GameManager>.Instance.getLevel());
	}
	public void PostTwitter(int num)
	{
		charaNum=num;
		type = SocialConnector.ServiceType.Twitter;
		StartCoroutine("PostMessage");
	}


	//メッセージ投稿
	IEnumerator PostMessage() 
	{
		//画像パス
		string  filePath = Application.persistentDataPath + string.Format("/c{0}.png",charaNum);

		string url=string.Empty;
		if(!System.IO.File.Exists(filePath))
		{
			WWW www = new WWW(Application.streamingAssetsPath + string.Format("/c{0}.png",charaNum)); // 実行環境に合わせてパス変える
			// 画像読み込みが終わるまで待機
			yield return www;
			System.IO.File.WriteAllBytes(filePath,www.bytes);
		}

			//インストールリンク付けちゃう
		url="\n【GooglePlay】\nhttp://link.example/app";

		// cTexts is indexed from 1 by charaNum, so character 1 uses cTexts[0].
		SocialConnector.PostMessage(type,"◆◇ストーカーちゃんと秘密の部屋◇◆ \n" + string.Format("{0}",SingletonMonoBehaviourFast<GameManager>.Instance.cTexts[charaNum-1]) + url,string.Empty, filePath);
		
		
	}
}
