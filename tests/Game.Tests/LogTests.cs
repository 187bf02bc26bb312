/*
 * Checks that ApplicationModel.exportfile writes a file named from the login name and the minute,
 * and refuses a second export of the same task within that minute. Also checks that a
 * StopTaskEvent row has eleven comma-separated fields.
 */
using System.IO;
using Xunit;

public class LogTests
{
    [Fact]
    public void exportWritesUnderLoginNameAndMinuteAndRefusesASecondInTheSameMinute()
    {
        Directory.CreateDirectory("data");
        string first;
        string second;
        do
        {
            string task = "export " + System.Guid.NewGuid().ToString("N");
            first = ApplicationModel.exportfile(task, "a,b\n");
            second = ApplicationModel.exportfile(task, "other");
        }
        while (second != "failed " + first); // a minute boundary fell between the two

        Assert.StartsWith("Guest export ", first);
        Assert.EndsWith(".txt", first);
        Assert.Equal("a,b\n", File.ReadAllText("./data/" + first));
    }

    [Fact]
    public void eventRowHasElevenFieldsWithUnsetOnesEmpty()
    {
        StopTaskEvent e = new StopTaskEvent(3);
        e.type = StopTaskEvent.STOPTASKEVENTTYPE.FIXATE;
        e.time = 1200;
        e.duration = 0;

        // Field 7 holds the duration, written as 0 rather than left empty.
        Assert.Equal("3,FIXATE,,1200,,,0,,,,", e.getString());
    }
}
