/// <summary>
/// One scored stop-task trial. time is the share of the answer window left at the press, or the
/// milliseconds from the test start when no answer came.
/// </summary>
public class StopData
{
    public int num;
    public bool prepush;
    public bool success;
    public float time;
    public bool isStop;

    public StopData(int num, bool prepush, bool success, float time, bool isStop)
    {
        this.num = num;
        this.prepush = prepush;
        this.success = success;
        this.time = time;
        this.isStop = isStop;
    }
}
