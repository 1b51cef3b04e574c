namespace bririlin.unity.graphics
{
	/** オフスクリーンの配置を決める処理 */
	public delegate void OffscreenLayout(Offscreen offscreen);
}
