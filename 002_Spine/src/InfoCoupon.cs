using System.Collections.Generic;

/// <summary>
/// One coupon row (DicCoupon): "0" as startTime means it never expires.
/// </summary>
public class InfoCoupon
{
    public string startTime;
    public string endTime;
    public List<InfoCouponReward> infos = new List<InfoCouponReward>();
}
