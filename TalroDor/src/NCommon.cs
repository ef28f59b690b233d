/*
 * Static helpers for parsing strings into vectors and numbers, simple vector tests, and number
 * formatting. The parsers give zero or a supplied default for fields that are missing or fail to
 * parse.
 */
using System;
using UnityEngine;
using System.Globalization;

public class NCommon
{
    public NCommon()
    {
    }
    public static Vector3 StrToVector(string s)
    {
        // For example, "1,2" gives (1,2,0), and a field that fails to parse stays 0.
        string[] sp = s.Split(new char[] { ',' });
        Vector3 P = Vector3.zero;
        if (sp.Length > 0) { float.TryParse(sp[0], out P.x); }
        if (sp.Length > 1) { float.TryParse(sp[1], out P.y); }
        if (sp.Length > 2) { float.TryParse(sp[2], out P.z); }
        return P;
    }
    /// <summary>
    /// Always returns len entries. For example, ("5,x", ',', 3, -1) gives [5,-1,-1].
    /// </summary>
    public static int[] StrToIntArr(string s, char c, int len, int _default)
    {
        string[] sps = s.Split(c);
        int[] intArr = new int[len];
        for (int i = 0; i < len; i++)
        {
            if (i < sps.Length)
            {
                if (!int.TryParse(sps[i], out intArr[i]))
                    intArr[i] = _default;
            }
            else
                intArr[i] = _default;
        }
        return intArr;
    }
    public static bool IsSameDir(Vector3 Dir1, Vector3 Dir2)
    {
        Dir1.Normalize();
        Dir2.Normalize();
        // Normalize leaves a zero vector at zero, so a zero input counts as the same direction as
        // anything.
        if (Dir1.magnitude * Dir2.magnitude == 0.0f)
            return true;
        // Two unit vectors differ by less than the square root of 2 exactly when their dot product
        // is positive, that is, when the angle between them is under 90 degrees.
        return (Dir1 - Dir2).sqrMagnitude < 2.0f;
    }
    public static bool PathNodeNear(Vector3 now, Vector3 target){
        // Height is ignored, and points count as near within 8 horizontal units.
        target.y = now.y;
        return (target-now).sqrMagnitude < 8.0f * 8.0f;
    }
    public static bool IsIn(Vector3 P, Vector3 From, Vector3 End)
    {
        // a and b are both positive when P projects strictly between From and End. A zero on
        // either side counts as inside, as when P equals From.
        float a = Vector3.Dot(P - From, End - From);
        if (a == 0)
            return true;
        float b = Vector3.Dot(P - End, From - End);
        if (b == 0)
            return true;
        return a > 0 && b > 0;
    }
    /// <summary>
    /// Both bounds are exclusive and the range may run either way. When From equals End, the result
    /// is always false.
    /// </summary>
    public static bool IsIn(float P, float From, float End)
    {
        float end_ = End - From;
        float P_ = P - From;
        if (end_ > 0)
        {
            if (P_ > 0 && P_ < end_)
                return true;
        }
        else if (end_ < 0)
        {
            if (P_ < 0 && P_ > end_)
                return true;
        }
        return false;
    }
    public static Vector3 ProjectOntoPlane(Vector3 v, Vector3 normal)
    {
        return v - Vector3.Project(v, normal);
    }
    public static Vector3 ConstantSlerp(Vector3 _From, Vector3 _To, float _Angle)
    {
        // Turns at most _Angle degrees toward _To. For example, 30 degrees against a 90-degree gap
        // gives f = 1/3.
        float f = Mathf.Min(1.0f, _Angle / Vector3.Angle(_From, _To));
        return Vector3.Slerp(_From, _To, f);
    }
    public static bool IsSamlarSame(Vector3 a, Vector3 b){
        return (a-b).magnitude < 0.009f;
    }
    /// <summary>
    /// (0,9999,0) marks "no value". IsNull accepts anything within about 0.32 units of it.
    /// </summary>
    public static Vector3 VectorNull{get{
            return new Vector3(0,9999,0);
        }}
    public static bool IsNull(Vector3 P){
        return (P - VectorNull).sqrMagnitude < 0.1f;
    }
    public static uint UintFromHex(string hex)
    {
        uint value = 0;
        hex = hex.Replace("0x", string.Empty);
        CultureInfo provider = new CultureInfo("en-US");
        // Unparsable input yields 0.
        uint.TryParse(hex, NumberStyles.HexNumber, provider, out value);
        return value;
    }
    public static int FromStringToInt(string num)
    {
        int _Value = 0;
        int.TryParse(num, out _Value);
        return _Value;
    }
    public static float FromStringToFloat(string num)
    {
        float _Value = 0;
        float.TryParse(num, out _Value);
        return _Value;
    }

    public static float CalcCosAngle(Vector3 Vec1,Vector3 Vec2){
        Vec1.y = 0;
        Vec2.y = 0;
        Vec1.Normalize();
        Vec2.Normalize();
        return Vector3.Dot(Vec1, Vec2);
    }
    public static float ForceIn01(float factor)
    {
        if (factor < 0) return 0;
        if (factor > 1) return 1;
        return factor;
    }
    public static bool IsNumInString(int num, string S)
    {
        int value = 0;
        // Accepts three forms: a single number, an inclusive range, or a comma list.
        if (int.TryParse(S, out value))//XX
            return num == value;
        else
        {
            string[] lu = S.Split(new char[] { '~' });//XX~XX
            if (lu != null && lu.Length > 1)
            {
                // A bound that fails to parse is skipped. For example, 5 against "3~" passes.
                if (lu.Length >= 1 && int.TryParse(lu[0], out value) && num < value)
                    return false;
                if (lu.Length >= 2 && int.TryParse(lu[1], out value) && num > value)
                    return false;
                return true;
            }
            // Padding both ends with commas matches whole entries only, so 1 does not match
            // "10,11".
            S = "," + S;//XX,XX,XX,*
            S = S + ",";
            return S.IndexOf("," + num.ToString() + ",") >= 0;
        }
    }
    public static string NumToMinuteStr(int _seconds)
    {
        // For example, 125 gives "002:05".
        int minute = _seconds / 60;
        int seconds = _seconds % 60;
        return (minute.ToString("D3") + ":" + seconds.ToString("D2"));
    }
}
