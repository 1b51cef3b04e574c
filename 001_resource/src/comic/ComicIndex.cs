namespace comic
{
	/** commonImg の漫画関係の画像番号 */
	public enum ComicIndex
	{
		CREATE_ANIME = 0,
	}
}
