/*
 * Routes a field drop to its reward by itemType: gold goes to IxvedexGold with a top-bar
 * animation, hero pieces go to IxvedexHero, and grade-up stones go to DataManager, after which the
 * hero-piece UI is focused and refreshed.
 */
using UnityEngine;

public class IxvedexDropItem
{

    public static void GiveItem(FieldDropInfo _dropInfo)
    {
        if (_dropInfo == null) 
            return;

        switch (_dropInfo.itemType) 
        {
            case eItemType.GOLD :
                FieldDropInfoGold gold = _dropInfo as FieldDropInfoGold;
                // A gold-typed drop that is not a FieldDropInfoGold ends the call without granting
                // anything.
                if (gold == null) 
                    return;
            
                IxvedexGold.GiveGold(gold.dropGold);
                UiTopInfo.ins.ChangeAnimation_Gold();
                break;
            case eItemType.PIECE :
                FieldDropInfoPiece piece = _dropInfo as FieldDropInfoPiece;
                IxvedexHero.ins.GiveHero(piece.heroCode, piece.dropPiece);
            break;

            case eItemType.GRADE_UP_STONE :
                FieldDropInfoGradeUpStone stone = _dropInfo as FieldDropInfoGradeUpStone;
                DataManager.ins.PlusGradeStone(stone.dropCount);
                UiPosition.FocusTo(EUiPosition.HERO_PIECE);
                UiHeroPieces.ins.ChangedGradeStone();
            break;
            
        }
    }


}
