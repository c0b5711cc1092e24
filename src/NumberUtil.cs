using System.Text;

public static class NumberUtil
{
    /// <summary>
    /// Puts a comma between every three digits of a whole number: "-1234567" gives "-1,234,567".
    /// </summary>
    public static string formatAddDou(string num)
    {
        int start = num.StartsWith("-") ? 1 : 0;
        StringBuilder sb = new StringBuilder(num);
        for (int i = num.Length - 3; i > start; i -= 3)
        {
            sb.Insert(i, ',');
        }
        return sb.ToString();
    }
}
