/*
 * Starts and runs the game under Unity. Start builds the canvas, view and graphics objects, loads
 * master, setting and possibly save data, and begins a new game when no player results. It then
 * creates the game scene and starts a network registration. Each Update finishes that registration
 * once it leaves the registering state, then processes and draws the current form inside the
 * recorder's frame.
 */
using System;
using bririlin.unity.ui;
using form;
using main;
using mySystem.io;
using mySystem.ui;
using resource;
using surface;
using UnityEngine;

/** Unity が読み込むクラス：Start() でアプリを作り、Update() で一フレーム動かす */
public class mainClass : MonoBehaviour
{
	/** 新しいゲームの路線（0/1/2）を決める設定 */
	public const string ROAD_SETTING = "GAME_ROAD";

	/** 今実行中のフォーム */
	public static MyFormBase form_;

	private Canvas canvas_;
	private GameView view_;
	private Graphics g_;
	/** 起動時の登録（通信） */
	private NetRank.RegistSample regist_;

	public void Start()
	{
		new IApplication();
		this.canvas_ = new Canvas();
		this.view_ = new GameView();
		this.g_ = new Graphics();
		GraphicsEx.Init();
		AppData ap = new AppData();
		ap.LoadMasterData();
		ap.LoadSettingData();
		// Save data is read only when setting entry 7 is zero; if no player exists afterwards, the
		// branch below starts a new game.
		if (ap.systemSettingInfo_[7] == 0)
		{
			ap.LoadSaveData(true);
		}
		if (ap.player == null)
		{
			// An unset or empty variable selects road 0; a non-numeric value makes int.Parse
			// throw, which aborts Start.
			string road = Environment.GetEnvironmentVariable(ROAD_SETTING);
			ap.NewGame(string.IsNullOrEmpty(road) ? 0 : int.Parse(road));
		}
		form_ = new GameScene();
		this.view_.SetAccessor(form_);
		NetRank.Init();
		this.regist_ = new NetRank.RegistSample();
		this.regist_.Start();
	}

	public void Update()
	{
		this.canvas_.BeginFrame();
		// Once registration leaves STATE_REGIST, an error state queues a dialog with the last HTTP
		// error text. The registration is then finished and set to null, so this check runs only
		// once.
		if (this.regist_ != null && this.regist_.GetState() != NetRank.RegistSample.STATE_REGIST)
		{
			if (this.regist_.GetState() == NetRank.RegistSample.STATE_ERROR)
			{
				AppData.GetInstance().subEvent.AddElement(EventWindow.CreateDialogWindow(-1, MyConnection.GetHttpErrorText(), 0));
			}
			this.regist_.Finish();
			this.regist_ = null;
		}
		form_.Process();
		ScreenRecorder.BeginFrame();
		this.g_.SetOrigin(0, 0);
		this.view_.BeginDraw(this.g_);
		form_.Draw(this.g_);
		this.view_.EndDraw();
		ScreenRecorder.EndFrame();
	}
}
