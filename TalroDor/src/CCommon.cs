/*
 * Static helpers used across gameplay. They cover parsing numbers and vectors from table strings,
 * vector direction and nearness tests, ranges and lists written as strings, and formatting. Parse
 * helpers fall back to 0 or to a given default instead of throwing.
 */
using UnityEngine;


public  class   CCommon
 {

    public CCommon()
    {
    }

	/// <summary>
	/// 0 gives an empty string and 1 to 10 give Roman numerals. Any other value prints as digits,
	/// so 12 gives "12".
	/// </summary>
	public	static	string	LatinNum(int n)
	{
		switch (n) {

		case 0:
			return	string.Empty; 
		case 1:
			return	"I"; 
		case 2:
			return	"II"; 
		case 3:
			return	"III"; 
		case 4:
			return	"IV"; 
		case 5:
			return	"V"; 
		case 6:
			return	"VI"; 
		case 7:
			return	"VII"; 
		case 8:
			return	"VIII"; 
		case 9:
			return	"IX"; 
		case 10:
			return	"X"; 
		default:
			return	n.ToString();
		}
	}

	/// <summary>
	/// 获得代码编写时的数据表中所用的字符串中的向量值
	/// </summary>
	/// <returns>The to vector.</returns>
	/// <param name="s">S.</param>
	public	static	Vector3	StrToVector(string s)
	{
		if (string.IsNullOrEmpty(s))	return	Vector3.zero; 
		
		// Quotes and brackets are stripped and full-width commas become ASCII commas before the
		// split. Missing or unparsable parts stay 0, so "[1，2]" gives (1, 2, 0).
		s	=	s.Replace("\"", string.Empty); 
		s	=	s.Replace("[", string.Empty); 
		s	=	s.Replace("]", string.Empty); 
		s	=	s.Replace("，", @","); 
		string[]	nums	=	s.Split(@",".ToCharArray()); 
		
		Vector3	ret	=	Vector3.zero; 
		if (nums.Length > 0) {
			float.TryParse (nums [0], out ret.x); 
		}
		if (nums.Length > 1) {
			float.TryParse (nums [1], out ret.y); 
		}
		if (nums.Length > 2) {
			float.TryParse (nums [2], out ret.z); 
		}
		
		return	ret; 
	}

	/// <summary>
	/// 两个向量是否朝向一致。
	/// 轻量级计算，不考虑向量的长度。
	/// </summary>
	/// <returns>The dir.</returns>
	/// <param name="Dir1">Dir1.</param>
	/// <param name="Dir2">Dir2.</param>
	public	static	bool	IsSameDir(Vector3 Dir1, Vector3 Dir2)
	{
		Dir1.Normalize();
		Dir2.Normalize(); 

		// A zero vector stays zero after Normalize, so a zero input counts as the same direction.
		if (Dir1.magnitude * Dir2.magnitude == 0) {
			return true;
		}
		
		float	d	=	(Dir1 - Dir2).sqrMagnitude;
		
		// For unit vectors the squared distance is 2 - 2cos, so d < 2 means the angle between them
		// is under 90 degrees.
		return	(d < 2); 
	}
	
	/// <summary>
	/// 判断该路径点已经靠近
	/// </summary>
	/// <returns><c>true</c>, if node was pathed, <c>false</c> otherwise.</returns>
	/// <param name="now">Now.</param>
	/// <param name="target">Target.</param>
	public	static	bool	PathNodeNear(Vector3 now, Vector3 target)
	{
		// Height is ignored, and a squared distance under 64 means the horizontal distance is
		// under 8.
		target.y	= now.y; 
		return	((target - now).sqrMagnitude < 64); 
	}


	/// <summary>
	/// 三向量共线性判断
	/// 共线返回真
	/// </summary>
	/// <returns><c>true</c>, if in was wised, <c>false</c> otherwise.</returns>
	/// <param name="P">P.</param>
	/// <param name="From">From.</param>
	/// <param name="End">End.</param>
	public	static	bool IsIn(Vector3 P, Vector3 From, Vector3 End)
	{
		
		Vector3 ab = From - P;
		Vector3 ac = End - P;
		// If End lies within 0.1 of P the result is false. If From coincides with P, ab normalizes
		// to zero and the result is true.
		if ( ac.magnitude < 0.1f)	return false; 
		ab.Normalize();
		ac.Normalize();

		//血的教训，会有出现微缩的情况，造成跃迁时崩溃
		if (ac.magnitude <= 0.01)	return	false;  
		if (ab.magnitude <= 0.01)	return	true; 
		// A negative dot product means From and End lie more than 90 degrees apart as seen from P.
		return	(Vector3.Dot(ab, ac) < 0.0f);
	}

	public	static	bool IsIn(float P, float From, float End)
	{
		float	AC	=	End - From;
		float	AP	=	P - From;
		// Both ends are exclusive and either order works, while From == End gives false. For
		// example, P=3, From=5, End=1 gives AC=-4 and AP=-2, which returns true.
		if (AC > 0) {
			if (AP > 0 && (AP < AC))
				return true; 
		} else if (AC < 0) {
			if (AP < 0 && (AP > AC))
				return true; 
		} 
		return false; 

	}

	public	static	Vector3	ProjectOntoPlane(Vector3 v, Vector3 normal)
	{
		return	v - Vector3.Project(v, normal); 
	}


	/// <summary>
	/// 以恒定的角速度旋转至目标向量
	/// </summary>
	/// <returns>The slerp.</returns>
	/// <param name="_From">_ from.</param>
	/// <param name="_To">_ to.</param>
	/// <param name="_Angle">_ angle.</param>
    public	static	Vector3		ConstantSlerp(Vector3 _From, Vector3 _To, float _Angle)
	{
		// The fraction is the step angle over the total angle, capped at 1. For example, a 10
		// degree step across 40 degrees gives 0.25.
		float lerp	=	Mathf.Min(1, _Angle / Vector3.Angle(_From, _To)); 
		return Vector3.Slerp(_From, _To, lerp); 
	}


	


	/// <summary>
	/// 判定两相机相似且接近。
	/// </summary>
	public	static	bool	IsSamlarSame(Vector3	a, Vector3 b)
	{
		return	((a - b).magnitude < 0.009f); 
	}

	public	static Vector3 VectorNull { 
		get {
			// Sentinel meaning "no position". IsNull matches it within a squared distance of 0.1.
			return	new Vector3(0, 9999, 0);
		}
	}

	public	static	bool	IsNull(Vector3 P)
	{
		return	((P - VectorNull).sqrMagnitude < 0.1f); 
	}
	
	/// <summary>
	/// NGUIText中的function vec
	/// </summary>
	/// <returns>The from hex.</returns>
	/// <param name="hex">Hex.</param>
	public	static	uint	UintFromHex(string hex)
	{
		uint v = 0; 
		// The "0x" prefix is removed and the rest is parsed as hex, with 0 returned on failure.
		hex	=	hex.Replace("0x", ""); 

		System.Globalization.CultureInfo culture	=	new System.Globalization.CultureInfo("en-US");

		uint.TryParse(hex, System.Globalization.NumberStyles.HexNumber, culture, out v);
		return	v; 
	}

	public	static	int	FromStringToInt(string num) 
	{
		int		ret		= 0; 
		// On a parse failure TryParse leaves 0, so bad text gives 0.
		int.TryParse(num, out ret); 
		return	ret; 
	} 


	public	static	float	FromStringToFloat(string num)
	{
		float	ret	=	0; 
		float.TryParse(num, out ret);
		
		return	ret; 
	}

	/// <summary>
	/// 计算2个平面向量的夹角余弦
	/// 即　相似度 _ 朝向相同时值最大
	/// </summary>
	/// <returns>The cos angle.</returns>
	/// <param name="Vec1">Vec1.</param>
	/// <param name="Vec2">Vec2.</param>
    public static float CalcCosAngle(Vector3 Vec1, Vector3 Vec2)
	{
		// Y is flattened, so the result is the cosine in the XZ plane: 1 for the same heading and
		// -1 for opposite headings.
		Vec1.y	=	0;
		Vec2.y	=	0; 
		Vec1.Normalize();
		Vec2.Normalize();

		return Vector3.Dot (Vec1, Vec2); 
	}


	/// <summary>
	/// 强制将数据变化在0~1的区间
	/// </summary>
	/// <returns>The in01.</returns>
	/// <param name="factor">Factor.</param>
	public static	float	ForceIn01(float factor)
	{
		if (factor < 0)		return 0; 
		if (factor > 1)		return	1; 
		return factor; 
	}


	public	static	bool	IsNumInString(int num, string S)
	{
		int	n	=	0; 
		// Three forms are accepted. A plain integer is tested for equality. "a~b" is an inclusive
		// range where an unparsable bound is ignored, so 5 in "3~7" is true. Anything else is a
		// comma list, so "1,5,9" becomes ",1,5,9," and matches ",5,".
		if(int.TryParse(S, out n))
		{
			return	num == n; 
		}
		
		string[]	ns	=	S.Split(@"~".ToCharArray()); 
		if(ns.Length >= 2)
		{
			
			if(ns.Length >= 1 && int.TryParse(ns[0], out n) && num < n)	return	false; 
			if (ns.Length >= 2 && int.TryParse(ns[1], out n) && num > n)	return	false; 
			return	true; 
		}
		
		S = "," + S + ","; 
		return	S.IndexOf("," + num.ToString() + ",") >= 0; 
	}

	public	static	string	NumToMinuteStr(int _seconds)
	{
		// For example, 125 seconds gives "002:05".
		int minute	=	_seconds / 60; 
		int second	=	_seconds % 60; 
		return	minute.ToString ("D3")	+	":"	+	second.ToString ("D2"); 
	}

	/// <summary>
	/// 将包含分隔符的字符串转换为多个float数据
	/// </summary>
	/// <returns>The to float list.</returns>
	/// <param name="s">S.</param>
	public	static float[] StringToFloatList(string s, string split, float _default)
	{
		// s must be non-null. Items that fail to parse become _default, so "1,x,3" with default 0
		// gives [1, 0, 3].
		string[] ss = s.Split (split.ToCharArray ());

		float[] f		=	new float[ss.Length]; 
		for(int i = 0; i < ss.Length; i++)
		{
			float	ff = _default; 
			if (!float.TryParse(ss[i], out ff))	ff = _default;
			f[i] = ff; 
		}
		
		return	f; 
	}

	/// <summary>
	/// 将包含分隔符的字符串转换为多个int数据
	/// </summary>
	/// <returns>The to int list.</returns>
	/// <param name="s">S.</param>
	public static int[]	StringTointList(string s, string split, int	_default)
	{
		string[]	ss;
		// A null or empty string gives an empty array instead of one default entry.
		if (string.IsNullOrEmpty(s)) {
			ss = new string[0];	
		} else {
			ss	=	s.Split (split.ToCharArray ());
		}
		
		
		int[] f		=	new int[ss.Length]; 
		for(int i = 0; i < ss.Length; i++)
		{
			int	ff = _default; 
			if (!int.TryParse(ss[i], out ff))	ff = _default;
			f[i] = ff; 
		}
		
		return	f; 
	}

	public	static	Vector2	RandomInRect(Rect _rect, Vector2 _from, float _maxsize)
	{
        float left;
        float right;
        float top;
        float bottom;

		left	=	_rect.min.x; 
		right	=	_rect.max.x; 
		top		=	_rect.min.y; 
		bottom	=	_rect.max.y; 

		// X and y are each drawn uniformly between the rect's min and max.
		float	ox	= UnityEngine.Random.Range(left, right);
		float	oy	= UnityEngine.Random.Range(top, bottom);
		return	new Vector2(ox, oy); 
	}




}
