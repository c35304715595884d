/*
 * Restores lives over time. On start it works out the lives earned while the game was closed from
 * the saved timestamp and countdown. It then ticks every second, saving both values and adding one
 * life whenever the countdown runs out below the cap. Lives and timestamps are stored through
 * Common's PlayerPrefs.
 */
using UnityEngine;
using System;

public class GameTimer : MonoBehaviour {
	
	public	static GameTimer instance;
	
	//剩余时间
	private	int timeLeft;
	
	static GameTimer () {
		GameObject gameTimer = new GameObject ("Common");//创建一个新的对象
		DontDestroyOnLoad (gameTimer);//保存不清除
		GameTimer.instance = gameTimer.AddComponent<GameTimer> ();//添加脚本并赋值给自己
	}
	
	void Start () {
		//每秒调用一次计算生命恢复
		InvokeRepeating("LifeTimerSchedual", 0.0f, 1.0f);
		
		LifeTimer();
	}
	
	void Update () {
	
	}

	//计算生命恢复
	public void LifeTimer()
	{
		timeLeft = defines.RECOVER_LIFE_TIME;//获取剩余时间，单位秒
		
		string recordTimeStr = Common.instance.GetTimeStamp();
		
		if(recordTimeStr == string.Empty)
		{
			Common.instance.SetTimeStamp();
			recordTimeStr = Common.instance.GetTimeStamp();
		}
		
		//上一次更新的时间
		TimeSpan ts1 = DateTime.Now - DateTime.Parse(recordTimeStr);
		
		//间隔秒数
		int deltaSeconds = (int)ts1.TotalSeconds;
		
		//上一次记录的倒计时
		int lastTimeLeft = Common.instance.GetTimeLife();
		
		//之前的生命数
		int curLife = Common.instance.getLife();
		
		//增加的生命数
		int deltaLife = 0;
		
		// Example with 600-second recovery: a saved countdown of 100 and 1350 seconds away leave
		// 1250 seconds after the first life. That gives 1 + 2 lives and a new countdown of 550.
		if(deltaSeconds - lastTimeLeft <= 0)
		{
			timeLeft = lastTimeLeft - deltaSeconds;
		}
		else if(deltaSeconds - lastTimeLeft < defines.RECOVER_LIFE_TIME)
		{
			deltaLife++;
			timeLeft = defines.RECOVER_LIFE_TIME - (deltaSeconds - lastTimeLeft);
		}
		else
		{
			deltaSeconds -= lastTimeLeft;
			deltaLife++;
			deltaLife += deltaSeconds / defines.RECOVER_LIFE_TIME;
			timeLeft = defines.RECOVER_LIFE_TIME - deltaSeconds % defines.RECOVER_LIFE_TIME;
		}
		
		//设置生命值
		if(curLife + deltaLife <= Common.instance.GetLifeMaxCount())
		{
			Common.instance.setLife(curLife + deltaLife);
		}
		else if(curLife < Common.instance.GetLifeMaxCount())
		{
			Common.instance.setLife(Common.instance.GetLifeMaxCount());
		}
		
	}
	
	void LifeTimerSchedual()
	{
		//记录时间
		Common.instance.SetTimeStamp();
		Common.instance.SetTimeLife(timeLeft);
		
		//如果生命值超过下限，重置倒计时时间
		if(Common.instance.getLife() >= Common.instance.GetLifeMaxCount())
		{
			timeLeft = defines.RECOVER_LIFE_TIME;
			return;
		}
		
		if(timeLeft > 0)
		{
			timeLeft--;
		}
		else
		{
			timeLeft = defines.RECOVER_LIFE_TIME;
			Common.instance.setLife(Common.instance.getLife() + 1);
		}
	}
	
	public int getLifeTime()
	{
		return timeLeft;
	}
	
	public void OnApplicationFocus()
	{
		LifeTimer ();
	}
}
