using System.Collections.Generic;

/// <summary>
/// The session's log: every StopTaskEvent and the scored answers of the two tasks. The tasks'
/// polling threads add to it too, so each list is changed under a lock.
/// </summary>
public class DataHandler
{
    public List<StopTaskEvent> events = new List<StopTaskEvent>();
    public List<StopData> stopData = new List<StopData>();
    public List<NBackData> nbackData = new List<NBackData>();

    public void newList()
    {
        lock (this)
        {
            events = new List<StopTaskEvent>();
            stopData = new List<StopData>();
            nbackData = new List<NBackData>();
        }
    }

    public void addEvent(StopTaskEvent e)
    {
        lock (this)
        {
            events.Add(e);
        }
    }

    public void addData(StopData data)
    {
        lock (this)
        {
            stopData.Add(data);
        }
    }

    public void addData(NBackData data)
    {
        lock (this)
        {
            nbackData.Add(data);
        }
    }

    /// <summary>
    /// The last stop-task answer, or null before the first.
    /// </summary>
    public StopData getLatest()
    {
        lock (this)
        {
            if (stopData.Count == 0)
            {
                return null;
            }
            return stopData[stopData.Count - 1];
        }
    }

    /// <summary>
    /// Each event's row on a line of its own.
    /// </summary>
    public string getString()
    {
        lock (this)
        {
            string text = string.Empty;
            for (int i = 0; i < events.Count; i++)
            {
                text += events[i].getString() + "\n";
            }
            return text;
        }
    }
}
