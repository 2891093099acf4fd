/*
 * Shows either the relic icon or the hero face, chosen by item type, and switches between
 * targetRelic and targetHeros. Other types change nothing. The hero frame is always drawn with
 * rating 1, and stRelic, stHeros and stFrame must all be assigned.
 */
using UnityEngine;

public class AntItemBox : MonoBehaviour
{
	public GameObject targetRelic;
	public GameObject targetHeros;

	[Header("유물")]
	public UISprite stRelic;
	[Header("영웅")]
	public UISprite stHeros;
	public UISprite stFrame;

	public void UpdateItem( ItemType _type, int _id )
	{
		switch(_type)
		{
		case ItemType.Relic:
			{
				PUtil.SetActive(targetHeros, false);
				PUtil.SetActive(targetRelic, true);
				UpdateItem_Relic(_id);
			}
			break;

		case ItemType.HeroPiece:
			{
				PUtil.SetActive(targetHeros, true);
				PUtil.SetActive(targetRelic, false);
				UpdateItem_Heros(_id);
			}
			break;

		}
	}

	void UpdateItem_Relic( int _id )
	{
		stRelic.spriteName = IxvedexSpriteName.GetRelicSpriteName(_id);
		stRelic.MakePixelPerfect();
	}

	void UpdateItem_Heros( int _id )
	{
		stHeros.spriteName = IxvedexSpriteName.GetHeroFaceSmall(_id);
		// Always uses rating 1 for the frame, whatever the hero. Only the frame is resized to its
		// native size, not the face.
		stFrame.spriteName = IxvedexSpriteName.GetRatingFrame(1);
		stFrame.MakePixelPerfect();
	}
}
