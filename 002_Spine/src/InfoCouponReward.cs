/// <summary>
/// One reward of a coupon: reward 1 grade-up stone, 2 skill point, 3 jewel, else a hero id; 0 is empty.
/// </summary>
public class InfoCouponReward
{
    public int reward;
    public int reward_result;
}
