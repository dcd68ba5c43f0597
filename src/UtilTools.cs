/// <summary>
/// 工具方法
/// </summary>
public class UtilTools
{
    /// <summary>
    /// The parsed value, or defaultValue when the text is not a number.
    /// </summary>
    public static int IntParse(string value, int defaultValue = 0)
    {
        int result;
        return int.TryParse(value, out result) ? result : defaultValue;
    }

    public static long LongParse(string value, long defaultValue = 0)
    {
        long result;
        return long.TryParse(value, out result) ? result : defaultValue;
    }

    public static float FloatParse(string value, float defaultValue = 0f)
    {
        float result;
        return float.TryParse(value, out result) ? result : defaultValue;
    }

    /// <summary>
    /// Joins the values' strings.
    /// </summary>
    public static string StringBuilder(params object[] args)
    {
        return string.Concat(args);
    }
}
