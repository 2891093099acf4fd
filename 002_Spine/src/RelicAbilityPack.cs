using System.Collections.Generic;

public class RelicAbilityPack
{
    public List<int> options;
    public List<int> values;
}//public class RelicAbilityPack
