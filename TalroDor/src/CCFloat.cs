/*
 * Extension methods that format numbers in a shortened unit form.
 */
using UnityEngine;

public	static	class    CCFloat
 {

	public	static	string	ToString(this float	target, int _len, string _sign)
	{
		//	简易进位制多次计算，用以制作1K、1W等单位换算
		//	FOR	时间差值：01s
		//	FOR	整数差值：1234
		float	ap	=	target; 
		
		// Example: 12345 with _len 4 and sign "K" is at least 10^4, so it is divided to 1.2345 and
		// shown as "1.23K". Values below 10^4 print as whole numbers.
		if (target < Mathf.Pow(10, _len)) {
			return	string.Format("{0:F0}", ap); 
		}
		


		ap	/=	1.0f	*	Mathf.Pow(10, _len); 

		if (ap < 100f) {
			return string.Format("{0:F2}" + _sign, ap); 
		}

		if (ap < 1000f) {
			return string.Format("{0:F1}" + _sign, ap); 
		}
		
		return string.Format("{0:F0}" + _sign, ap); 
	}



	public	static	string	ToString(this int	target, int _len, string _sign)
	{
		float ret = target / 10000.0f; 
		return string.Format ("{0:F1}万", ret);
	}
	
}
