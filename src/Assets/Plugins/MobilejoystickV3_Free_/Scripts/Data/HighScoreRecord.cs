/*
 * Serializable name and score pair stored as the text "name|score". Parse reverses ToString and
 * uses a score of -1 to mean no record.
 */
using UnityEngine;
using System;
//暂时能够支持： 用户名，分数
[Serializable]
public class HighScoreRecord
{
    public string playerName = "Player";
    public int score = -1;

    public HighScoreRecord()
    {

    }

    public override string ToString()
    {
        return playerName + '|' + score;
    }


    public static HighScoreRecord Parse(string str)
    {
        HighScoreRecord newRecord = new HighScoreRecord();
        // Empty input keeps the default name and marks the record as missing with -1.
        if (str.Length < 1)
        {
            newRecord.score = -1;
            return newRecord;
        }

        string[] dataString = str.Split('|');
        if (dataString.Length < 2)
        {
            newRecord.score = -1;
        }
        else
        {
            // Only the last segment is the score, and the earlier ones are joined back together,
            // so "A|B|42" gives the name "A|B" and the score 42. If the last segment is not an
            // integer, int.Parse throws.
            newRecord.playerName = string.Join("|", dataString, 0, dataString.Length - 1);
            newRecord.score = int.Parse(dataString[dataString.Length - 1]);
        }

        return newRecord;
    }
}
