using bririlin.unity.ui;
using mySystem.ui;
using surface;
using UnityEngine;

/** Unity が読み込むクラス：Start() でアプリを作り、Update() で一フレーム動かす */
public class mainClass : MonoBehaviour
{
	/** 今実行中のフォーム */
	public static MyFormBase form_;

	private Canvas canvas_;
	private GameView view_;
	private Graphics g_;

	public void Start()
	{
		new IApplication();
		this.canvas_ = new Canvas();
		this.view_ = new GameView();
		this.g_ = new Graphics();
		GraphicsEx.Init();
		form_ = new MyFormBase();
		this.view_.SetAccessor(form_);
	}

	public void Update()
	{
		this.canvas_.BeginFrame();
		form_.Process();
		ScreenRecorder.BeginFrame();
		this.g_.SetOrigin(0, 0);
		this.view_.BeginDraw(this.g_);
		form_.Draw(this.g_);
		this.view_.EndDraw();
		ScreenRecorder.EndFrame();
	}
}
