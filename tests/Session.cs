using System.Text;

// The scripts share statics, so one test runs at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests;

/// <summary>
/// Runs the start command's Main in a folder of its own, typing the given lines; keeps what each
/// "show" printed. Lines may be produced lazily, reading Output as play goes on.
/// </summary>
public sealed class Session
{
    readonly string folder = Directory.CreateTempSubdirectory().FullName;
    StringBuilder output;
    int showStart = -1;

    public List<string> Shows { get; } = new List<string>();
    public string Output => output.ToString();
    public string Last => Shows[Shows.Count - 1];

    public string Run(params string[] lines) => Run((IEnumerable<string>)lines);

    public string Run(IEnumerable<string> lines)
    {
        output = new StringBuilder();
        var stdout = Console.Out;
        var here = Directory.GetCurrentDirectory();
        Directory.SetCurrentDirectory(folder);
        Console.SetOut(new StringWriter(output));
        Console.SetIn(new Typed(this, lines.GetEnumerator()));
        try
        {
            Player.Main();
        }
        finally
        {
            Console.SetOut(stdout);
            Directory.SetCurrentDirectory(here);
        }
        return Output;
    }

    sealed class Typed(Session session, IEnumerator<string> lines) : TextReader
    {
        public override string ReadLine()
        {
            if (session.showStart >= 0)
                session.Shows.Add(session.output.ToString(session.showStart, session.output.Length - session.showStart));
            session.showStart = -1;
            if (!lines.MoveNext())
                return null;
            if (lines.Current == "show")
                session.showStart = session.output.Length;
            return lines.Current;
        }
    }
}

/// <summary>
/// Where to touch, in screen pixels from the top-left.
/// </summary>
public static class Commands
{
    public const string Play = "tap 640 537", Help = "tap 776 683", HelpClose = "tap 740 294";
    public const string Music = "tap 640 683", Sound = "tap 506 683", Quit = "tap 463 513", Stay = "tap 816 513";
    public const string BeatTheClock = "tap 640 250", Fielding = "tap 640 412", Runout = "tap 640 575";
    public const string Pause = "tap 1200 720", Replay = "tap 1200 590", Resume = "tap 888 478";
    public const string PausedMenu = "tap 361 478", PausedRestart = "tap 616 478";
    public const string OverMenu = "tap 536 728", OverRestart = "tap 766 728";
    public const string CamLeft = "tap 390 506", CamTop = "tap 666 506", CamRite = "tap 941 506";
    public const string Throw = "flick 640 700 640 500";
}
