/*
 * Ready loads coupon rows once into dicData keyed by code. Exist and GetInfo return false or null
 * when the code is absent or Ready has not run.
 */
using System.Collections.Generic;

/// <summary>
/// Coupon table keyed by code; reward_N / reward_result_N columns run from 1 until one is missing.
/// </summary>
public class DicCoupon
{
	public static Dictionary<string, InfoCoupon> dicData = null;

	public static void Ready(string path)
	{
		if( dicData != null )
			return;
		dicData = new Dictionary<string, InfoCoupon>();
		DicParser dicRead = DicParser.Read( path );
		while( dicRead.Next() )
		{
			InfoCoupon info = new InfoCoupon();
			info.startTime = dicRead.GetString( "start_time" );
			info.endTime = dicRead.GetString( "end_time" );
			// Reading stops at the first missing reward_N, so reward_1, reward_2 and reward_4
			// yield two rewards; reward_result_N is read for each N found.
			for( int i = 1; dicRead.GetExist( "reward_" + i ); i++ )
			{
				InfoCouponReward reward = new InfoCouponReward();
				reward.reward = dicRead.GetInt( "reward_" + i );
				reward.reward_result = dicRead.GetInt( "reward_result_" + i );
				info.infos.Add( reward );
			}
			// A repeated code makes Add throw ArgumentException.
			dicData.Add( dicRead.GetString( "code" ), info );
		}
	}

	public static bool Exist(string _code)
	{
		return dicData != null && dicData.ContainsKey( _code );
	}

	public static InfoCoupon GetInfo(string _code)
	{
		return Exist( _code ) ? dicData[_code] : null;
	}
}
