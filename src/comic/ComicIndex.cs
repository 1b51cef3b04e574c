namespace comic
{
	/** commonImg の漫画関係の画像番号 */
	public enum ComicIndex
	{
		/** 創作中のアニメの帯 (16x12 のコマを縦に並べたもの、上のバーでは曜日の行を使う) */
		CREATE_ANIME = 177,
	}
}
