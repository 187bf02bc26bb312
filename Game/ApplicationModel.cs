/*
 * Static settings and game references shared across the app, plus helpers that timestamp text and
 * write exports under ./data.
 */
using UnityEngine;
using System.IO;
using System;

public class ApplicationModel 
{
	public static int difficultyLevel = 1;
	public static bool testKeyboard = true;
	public static int nBackNumber = 1;
	public enum Skills { GOTRIALS, STOPTASK };
	public static Skills levelType = Skills.STOPTASK;
	public static string loginName = "Guest";
	public static string pastScores = "Scores:";
	public static StopTaskSimpleGame stoptask;
	public static BasicNBack nback;
	public static Runner runner;
    public static DataHandler data = new DataHandler();


    public static string getDate()
    {
        return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss tt");
    }

    public static string exportfile(string fileName, string text)
    {
        // Name is the login, the given name and a minute-resolution timestamp, e.g. "Guest scores
        // <timestamp>.txt", so two exports in the same minute get the same name.
        fileName = loginName + " " + fileName + " " + DateTime.Now.ToString("yyyy M d HH-mm tt")  + ".txt";
        // An existing file is left unchanged, and the caller gets "failed " plus the name.
        if (File.Exists("./data/" + fileName))
        {
            return "failed " + fileName;
        }
       
        StreamWriter sw = File.CreateText("./data/" + fileName);
        sw.Write(text);
        sw.Close();
           
        return fileName;
    }


    
}
