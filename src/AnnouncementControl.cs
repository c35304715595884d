/*
 * Downloads the image at Common's announcement ImgUrl when the object starts, turns it into a
 * centre-pivoted sprite and shows it on the announcementImg UI2DSprite.
 */
using UnityEngine;
using System.Collections;

public class AnnouncementControl : MonoBehaviour
{
	//图片下载后，切换图片组件
	public GameObject announcementImg;

	void Start ()
	{
		StartCoroutine(LoadTexture(Common.instance.announcementData.ImgUrl));
	}

	void Update ()
	{
		
	}

	//获取图片，并替换展示图片
	IEnumerator LoadTexture(string url){
		WWW www = new WWW (url);
		yield return www;
		// On a download error the shown sprite is left unchanged.
		if (string.IsNullOrEmpty(www.error)){
			// 加载完毕后成员赋值，外部类调用引用
			Texture2D t = www.texture;
			
			Sprite s=null;
			if (t != null)
			{
				s = Sprite.Create(t, new Rect(0, 0, t.width, t.height), new Vector2(0.5f, 0.5f));
			}
			UI2DSprite sprite = announcementImg.GetComponent<UI2DSprite>();
			sprite.sprite2D =s;
		}
		www.Dispose();
	}
}
