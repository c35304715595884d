using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holder for announcement settings; DiscountDic maps a goods id to its discount price.
/// </summary>
public class AnnouncementModel
{
	//开关是否打开
	private int open;
	//公告结束时间
	private int endTime;
	//图片地址
	private string imgUrl;
	//商品id和购买上限
	private Dictionary<int,int> discountDic;

	public int Open {
		get {
			return open;
		}
		set {
			open = value;
		}
	}

	public int EndTime {
		get {
			return endTime;
		}
		set {
			endTime = value;
		}
	}

	public string ImgUrl {
		get {
			return imgUrl;
		}
		set {
			imgUrl = value;
		}
	}

	public Dictionary<int, int> DiscountDic {
		get {
			return discountDic;
		}
		set {
			discountDic = value;
		}
	}
}
