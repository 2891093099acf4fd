/*
 * Plain data holders for one field drop: a base item type, extended with a gold amount, a hero
 * code with piece count, or a stone count.
 */
using UnityEngine;

public class FieldDropInfo
{
    public eItemType itemType;
}

public class FieldDropInfoGold : FieldDropInfo
{
    public BigInt dropGold;
}

public class FieldDropInfoPiece : FieldDropInfo
{
    public int heroCode;
    public int dropPiece;
}

public class FieldDropInfoGradeUpStone : FieldDropInfo
{
    public int dropCount;
}
