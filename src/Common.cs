/*
 * Turns text like "1, 2,3" into a list of ints, splitting on commas and spaces and dropping empty
 * pieces; int.Parse throws on non-numeric pieces.
 */
using System.Collections.Generic;

public class Common
{

    public static List<int> ParseCommaString(string strComma)
    {
        string[] splits = strComma.Split(new char[] { ',', ' ' }
            , System.StringSplitOptions.RemoveEmptyEntries);
        List<int> ints = new List<int>();
        foreach (string str in splits)
        {
            ints.Add(int.Parse(str));
        }
        return ints;
    }
}
