/*
 * Renders one row of a ranking list from a Data_RankingBase handed in by SetRankData;
 * UpdateDisplay must be called afterwards to draw it. UpdateDisplay picks the empty or filled
 * layout and chooses label colors and outline: the local player's row (matched on
 * DataManager.gameId) has its own style, otherwise ranks 1 to 6 do. UpdateData then fills the
 * labels and hero icons. Which widgets show depends on the shared UiRanking.ins.selectedCategory,
 * and the row data is cast to Data_Ranking, Data_RankingBest or Data_RankingPvp to match that
 * category.
 */
using System;
using UnityEngine;

public class UiRankingItem : MonoBehaviour
{
	/// <summary>
	/// Only stored by SetRankData; nothing is drawn until UpdateDisplay runs.
	/// </summary>
	private Data_RankingBase mData;
	public GameObject forHave;
	public GameObject forNoHave;
	public UILabel lbRank;
	public UILabel lbUserName;
	public UILabel lbBestStage;
	public UILabel lbRankPoint;
	public UILabel lbRebirthStage;
	/// <summary>
	/// Labels restyled together by the color and outline helpers; null entries are skipped.
	/// </summary>
	public UILabel[] textList; 

	public GameObject guideMe;

	public UISprite[] heroSprites;
	public GameObject forHeroEtc;
	public GameObject forHeroPvp;

	public void SetRankData(Data_RankingBase _data)
	{
		mData = _data;
	}

	public void UpdateDisplay()
	{
		// An empty row shows the forNoHave placeholder in grey with no outline and returns before
		// UpdateData, so mData is never cast in this case.
		if (mData == null || mData.HasData() == false) {
			PUtil.SetActive (forNoHave, true);
			PUtil.SetActive (forHave, false);
			ChangeColor (PUtil.MakeColorFromHex ("6d6d6dff"));
			ChangeNoOutLine ();
			guideMe.SetActive (false);
			return;
		}
		
		PUtil.SetActive (forNoHave, false);
		PUtil.SetActive (forHave, true);
		if (mData.id.Equals (DataManager.gameId)) {
			guideMe.SetActive (true);
		} else {
			guideMe.SetActive (false);
		}

		// The local player's style wins over rank styling, so a player ranked 1 gets these colors
		// and not the rank-1 ones.
		if (mData.id.Equals (DataManager.gameId)) {
			ChangeColor (PUtil.MakeColorFromHex ("22D8EEFF"));
			ChangeColorOutLine (PUtil.MakeColorFromHex ("323344CA"));
			ChangeShowLine ();
		}else{
			// Ranks 1 to 3 get their own text and outline colors; ranks 4 to 6 get grey with no
			// outline. Rank 7 or higher matches no case, so the labels keep the style left by the
			// previous call.
			switch(mData.rank)
			{
			case 1:
				ChangeColor(PUtil.MakeColorFromHex("FFDF4CFF"));
				ChangeColorOutLine(PUtil.MakeColorFromHex("CFA733FF"));
				ChangeShowLine ();
				break;
			case 2:
				ChangeColor(PUtil.MakeColorFromHex("E3E2E1FF"));
				ChangeColorOutLine(PUtil.MakeColorFromHex("5CABB2FF"));
				ChangeShowLine ();
				break;
			case 3:
				ChangeColor(PUtil.MakeColorFromHex("FD9825FF"));
				ChangeColorOutLine(PUtil.MakeColorFromHex("DA7833CA"));
				ChangeShowLine ();
				break;
			case 4:
				ChangeColor(PUtil.MakeColorFromHex("6d6d6dff"));
				ChangeNoOutLine ();
				break;
			case 5:
				ChangeColor(PUtil.MakeColorFromHex("6d6d6dff"));
				ChangeNoOutLine ();
				break;
			case 6:
				ChangeColor(PUtil.MakeColorFromHex("6d6d6dff"));
				ChangeNoOutLine ();
				break;
			}
		}
		UpdateData ();
	}

	private void UpdateData()
	{
		// Both hero containers are hidden first so that only the one for the current category ends
		// up visible.
		forHeroEtc.SetActive (false);
		forHeroPvp.SetActive (false);

		// Best and Pvp both use lbBestStage; for Pvp, Update_BestStage writes the pvp point into
		// it rather than a stage.
		if (UiRanking.ins.selectedCategory == UiRankingCategory.Best) {
			forHeroEtc.SetActive (true);
			lbRankPoint.gameObject.SetActive (false);
			lbRebirthStage.gameObject.SetActive (false);
			lbBestStage.gameObject.SetActive (true);

			
			Update_BestStage ();
		}else if (UiRanking.ins.selectedCategory == UiRankingCategory.Normal) {
			forHeroEtc.SetActive (true);
			lbRankPoint.gameObject.SetActive (true);
			lbRebirthStage.gameObject.SetActive (true);
			lbBestStage.gameObject.SetActive (false);

			Update_RankingPoint ();
			Update_Rebirth_Stage ();
		} else if (UiRanking.ins.selectedCategory == UiRankingCategory.Pvp) {
			forHeroPvp.SetActive (true);
			lbRankPoint.gameObject.SetActive (false);
			lbRebirthStage.gameObject.SetActive (false);
			lbBestStage.gameObject.SetActive (true);

			Update_BestStage ();
		} else {
			
		}
		
		Update_Rank ();
		Update_UserName ();
		Update_Heros ();
	}

	private void Update_Rebirth_Stage()
	{
		switch(UiRanking.ins.selectedCategory)
		{
		case UiRankingCategory.Normal:
			
			// Shows rebirth count over stage, e.g. rebirthCount 3 and stage 120 give "3/120"; the
			// cast assumes Normal rows are Data_Ranking.
			lbRebirthStage.text = string.Format("{0}/{1}",(mData as Data_Ranking).rebirthCount
				,(mData as Data_Ranking).stage);
			break;
		case UiRankingCategory.Best:
			break;
		}
	}

	private void Update_RankingPoint()
	{
		switch(UiRanking.ins.selectedCategory)
		{
		case UiRankingCategory.Normal:
			lbRankPoint.text = (mData as Data_Ranking).rankPoint.ToString();
			break;
		case UiRankingCategory.Best:
			break;
		}

	}

	private void Update_BestStage()
	{
		switch(UiRanking.ins.selectedCategory)
		{
		case UiRankingCategory.Normal:
			break;
		case UiRankingCategory.Best:
			// Pvp reuses the same label and fills it with Data_RankingPvp.point.
			lbBestStage.text = (mData as Data_RankingBest).bestStage.ToString();
			break;
		case UiRankingCategory.Pvp:
			lbBestStage.text = (mData as Data_RankingPvp).point.ToString();
			break;
		}

	}

	private void Update_Rank()
	{
		lbRank.text = mData.rank.ToString();
	}

	private void Update_UserName()
	{
		lbUserName.text = mData.userName.ToString();
	}

	private void Update_Heros ()
	{
		if (UiRanking.ins.selectedCategory == UiRankingCategory.Normal) {
			Data_Ranking _data = mData as Data_Ranking;

			// heroSprites needs at least five entries; a slot whose hero id is 0 is hidden.
			Update_Heros(_data.hero_1, heroSprites[0]);
			Update_Heros(_data.hero_2, heroSprites[1]);
			Update_Heros(_data.hero_3, heroSprites[2]);
			Update_Heros(_data.hero_4, heroSprites[3]);
			Update_Heros(_data.hero_5, heroSprites[4]);
		} else if(UiRanking.ins.selectedCategory == UiRankingCategory.Best) {
			Data_RankingBest _data = mData as Data_RankingBest;

			Update_Heros(_data.hero_1, heroSprites[0]);
			Update_Heros(_data.hero_2, heroSprites[1]);
			Update_Heros(_data.hero_3, heroSprites[2]);
			Update_Heros(_data.hero_4, heroSprites[3]);
			Update_Heros(_data.hero_5, heroSprites[4]);

		}else if (UiRanking.ins.selectedCategory == UiRankingCategory.Pvp) {
			Data_RankingPvp _data = mData as Data_RankingPvp;
			// The three ';'-separated strings are read in parallel by index. For example, hero
			// "12;7", star "3;5" and rating "1;2" fill the first two items with (12,3,1) and
			// (7,5,2), and any remaining items get zeros. The star and rating strings need at
			// least as many parts as the hero string. int.Parse throws on empty or non-numeric
			// parts.
			BranchHeroState[] items = forHeroPvp.GetComponentsInChildren<BranchHeroState> ();
			string[] _heros = _data.hero.Split (';');
			string[] _stars = _data.star.Split (';');
			string[] _ratings = _data.rating.Split (';');
			for (int i = 0; i < items.Length; i++) {
				if (i < _heros.Length) {
					items [i].UpdateDisplay ( int.Parse(_heros[i]),int.Parse(_stars [i]),int.Parse(_ratings [i]),false);

				} else {
					items [i].UpdateDisplay (0,0,0,false);
				}
			}
		}
	}

	/// <summary>
	/// Hero id 0 marks an empty slot and hides the sprite; any other id sets the small face sprite.
	/// </summary>
	private void Update_Heros (int _heroId, UISprite _st)
	{
		if (_heroId == 0) {
			_st.gameObject.SetActive (false);
		} else {
			_st.gameObject.SetActive (true);
			_st.spriteName = IxvedexSpriteName.GetHeroFaceSmall (_heroId);
		}
	}

	private void ChangeColor(Color _col)
	{
		foreach (UILabel text in textList) {
			if (text != null) {
				text.color = _col;
			}
		}
	}

	private void ChangeColorOutLine(Color _col)
	{
		foreach (UILabel text in textList) {
			if (text != null) {
				text.effectColor = _col;
			}
		}
	}

	private void ChangeShowLine()
	{
		foreach (UILabel text in textList) {
			if (text != null) {
				// The outline is drawn at offset 3,3. ChangeNoOutLine only turns the style off and
				// leaves the distance and effectColor as they were.
				text.effectStyle = UILabel.Effect.Outline;
				text.effectDistance = new Vector2 (3,3);
			}
		}
	}

	private void ChangeNoOutLine()
	{
		foreach (UILabel text in textList) {
			if (text != null) {
				text.effectStyle = UILabel.Effect.None;
			}
		}
	}

}
