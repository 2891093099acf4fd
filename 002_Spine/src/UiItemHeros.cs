/*
 * List cell for one hero in a hero collection view. SetData stores the hero and points the
 * upgrade-notice leaf at it. UpdateDisplay then shows the cell and refreshes each part from
 * DataManager: button, star count and frame depend on whether the hero is owned, then the name
 * tint, on-field mark, class icon and grade face follow, and the shared updaters on the transform
 * run last. Clicking reports the cell to UiHeroPieces.ins.
 */
using UnityEngine;


public class UiItemHeros : MonoBehaviour
{
    public InfoHero infoHero;

    [Header("이름")]
    public PUiColorHolder colorHolder_Name;

    [Header("직업 아이콘")]
    public UISprite mLbClassIcon;

    [Header("등급(별)")]
    public UILabel mLbStar;

    [Header("얼굴")]
    public Leaf_Grade_Face mLeafGradeFace;

    [Header("버튼.")]
    public UIButtonScale mButtonScale;

    [Header("알림마크")]
    public GameObject mMark;
    public Leaf_Notice_CanUpgrade_Star leaf_Notice_CanUpgradeStar;

    [Header("출전 마크")]
    public GameObject mMark_onField;

    [Header("백그라운드")]
    public UISprite stBackground;


    public void SetData(InfoHero _infoHero)
    {
        infoHero = _infoHero;


        // A null hero leaves the notice leaf's earlier id and position in place.
        if(_infoHero != null)
        {
            leaf_Notice_CanUpgradeStar.heroId = infoHero.id;
            leaf_Notice_CanUpgradeStar.position = infoHero.position;
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void UpdateDisplay()
    {
        if (gameObject.activeSelf == false)
            gameObject.SetActive(true);

        

        // Ownership sets button, star and frame together; an unowned hero gets a disabled scale
        // button, hidden star and common frame.
        if (DataManager.ins.HasHero(infoHero.id))
        {
            UpdateActive(true);

            UpdateStar(true);

            Update_MainBackground(true);
        }
        else
        {
            UpdateActive(false);

            UpdateStar(false);

            Update_MainBackground(false);
        }
        


        Update_Name_Color();

        Update_SimpleUpdater();

        Update_OnField();

        UpdateClassIcon();

        UpdateDisplay_HeroRating();

        PUtil.UpdateDisplayAll(transform, infoHero.id);

        LeafHero.UpdateAll(transform, infoHero.id);
    }

    void Update_SimpleUpdater()
    {
        SimpleUpdater.Update(transform, infoHero.id);
    }

    void Update_Name_Color()
    {
        if (DataManager.ins.HasHero(infoHero.id))
        {
            colorHolder_Name.OriginalColor();
        }
        else
        {
            colorHolder_Name.GrayColor();
        }
    }

    void UpdateClassIcon()
    {
        mLbClassIcon.spriteName = IxvedexUI.HeroClassToUiSpriteName(infoHero.id);
    }



    void UpdateStar(bool _visible)
    {
        if (_visible)
        {
            // Toggles the label's parent so the star's surrounding graphic hides with it.
            mLbStar.transform.parent.gameObject.SetActive(true);

            mLbStar.text = DataManager.ins.GetHeroStar(infoHero.id).ToString();
        }
        else
        {
            mLbStar.transform.parent.gameObject.SetActive(false);
        }
    }

    void UpdateDisplay_HeroRating()
    {
        mLeafGradeFace.ChangeGradeFrace(infoHero.id);
    }

    void UpdateActive(bool _active)
    {
        mButtonScale.enabled = _active;
    }

    public void BtnSelected()
    {
        UiHeroPieces.ins.SelectedItem(this);
    }

    //---------notice--------------
    public void UpdateMark()
    {
        leaf_Notice_CanUpgradeStar.UpdateDisplay();
    }

    public void VisibleMark(bool _set)
    {
        mMark.SetActive(_set);
    }

    /// <summary>
    /// The on-field mark shows when UnitManager returns a player unit for this hero id.
    /// </summary>
    public void Update_OnField()
    {
        var _heroId = infoHero.id;

        PlayerUnit _unit = UnitManager.ins.GetPlayerHero(_heroId);

        if(_unit == null)
        {
            mMark_onField.SetActive(false);
        }
        else
        {
            mMark_onField.SetActive(true);
        }
    }

    void Update_MainBackground(bool _hasHero)
    {
        // Ratings 1 to 4 pick the frame from common to legend; any other rating keeps the current
        // sprite, and unowned heroes always get the common frame.
        int _rating = DataManager.ins.GetUnitRating(infoHero.id);

        if (_hasHero)
        {
            switch (_rating)
            {
                case 4:
                    stBackground.spriteName = "book_frame_legend";
                    break;
                case 3:
                    stBackground.spriteName = "book_frame_hero";
                    break;
                case 2:
                    stBackground.spriteName = "book_frame_rare";
                    break;
                case 1:
                    stBackground.spriteName = "book_frame_common";
                    break;

                default:
                    break;
            }
        }
        else
        {
            stBackground.spriteName = "book_frame_common";
        }
    }
}
