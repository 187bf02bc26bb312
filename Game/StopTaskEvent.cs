/*
 * Holds one timed record of the test log and turns it into a comma-separated line. Every numeric
 * field starts at -1, meaning unset, and unset fields and a null special are written as empty
 * columns.
 */
using UnityEngine;
using XInputDotNetPure;

public class StopTaskEvent
{
    public int num;
    public string special;
    public enum STOPTASKEVENTTYPE { ACTIVATE, PREPUSH, FIXATE, SYMBOL, STOP, NOSTOP, RESPONSE, ENDTEST, ENDBLOCK, STARTBLOCK, GEM, DOUBLEJUMP, HIT,JUMP};
    public STOPTASKEVENTTYPE type;
    /// <summary>
    /// time is stopwatch ms and TTime is ms since the trial's ACTIVATE event; regtime and
    /// regduration hold configured timings, and expectedTime is kept but not written by getString.
    /// </summary>
    public long time = -1;
    public long TTime = -1;
    public long uncertainty = -1;
    public long duration = -1;
    public float regtime = -1;
    public float regduration = -1;
    public float rendertime = -1;
    public float frametime = -1;
    public float expectedTime = -1;

    public StopTaskEvent(int num)
    {
        this.num = num;
    }

    public StopTaskEvent(int num, string special, STOPTASKEVENTTYPE type, long time, long TTime, int uncertainty, long duration, int regtime, int regduration, int rendertime, int frametime)
    {
        this.num = num;
        this.special = special;
        this.type = type;
        this.time = time;
        this.TTime = TTime;
        this.uncertainty = uncertainty;
        this.duration = duration;
        this.regtime = regtime;
        this.regduration = regduration;
        this.rendertime = rendertime;
        this.frametime = frametime;
    }

    /// <summary>
    /// Columns in order: num, type name, special, time, TTime, uncertainty, duration, regtime,
    /// regduration, rendertime, frametime; e.g. event 3 of type RESPONSE with special "1", time
    /// 12000 and TTime 3000 and nothing else set gives 3,RESPONSE,1,12000,3000,,,,,,
    /// </summary>
    public string getString()
    {
        string retString = num + ",";
        retString += type;
        retString += ",";
        if (special != null)
        {
            retString += special;
        }
        retString += ",";
        if (time > -1)
        {
            retString += time;
        }
        retString += ",";
        if (TTime > -1)
        {
            retString += TTime;
        }
        retString += ",";
        if (uncertainty > -1)
        {
            retString += uncertainty;
        }
        retString += ",";
        if (duration > -1)
        {
            retString += duration;
        }
        retString += ",";
        if (regtime > -1)
        {
            retString += regtime;
        }
        retString += ",";
        if (regduration > -1)
        {
            retString += regduration;
        }
        retString += ",";
        if (rendertime > -1)
        {
            retString += rendertime;
        }
        retString += ",";
        if (frametime > -1)
        {
            retString += frametime;
        }
        return retString;
    }
}
