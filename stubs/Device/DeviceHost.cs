// The device that tests drive in-process and the console program wraps: it launches the app's
// launcher activity on the Android stand-in, performs a person's actions, waits until the app is
// idle and returns the printed screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Android.App;
using StandIn;

namespace Device
{
    public sealed class DeviceHost
    {
        public sealed class Command
        {
            public Command(string usage, Func<DeviceHost, string, string> run)
            {
                Usage = usage;
                Run = run;
            }

            public string Usage { get; }

            public Func<DeviceHost, string, string> Run { get; }
        }

        // One entry per command; the function gets the rest of the line after the command word.
        public static readonly Dictionary<string, Command> Commands = new Dictionary<string, Command>
        {
            ["screen"] = new Command("screen", (d, a) => d.Screen()),
            ["type"] = new Command("type ID TEXT", (d, a) => d.Type(Word(a, 0), Rest(a))),
            ["click"] = new Command("click ID|ID#N|MENU_ID|BUTTON_TEXT", (d, a) => d.Click(a.Trim())),
            ["select"] = new Command("select ID N|TEXT", (d, a) => d.Select(Word(a, 0), Rest(a))),
            ["check"] = new Command("check ID [on|off]", (d, a) => d.Check(Word(a, 0), Rest(a) == "" ? (bool?)null : Rest(a) == "on")),
            ["date"] = new Command("date ID yyyy-mm-dd", (d, a) => d.Date(Word(a, 0), DateTime.ParseExact(Rest(a), "yyyy-MM-dd", CultureInfo.InvariantCulture))),
            ["time"] = new Command("time ID hh:mm", (d, a) => d.Time(Word(a, 0), TimeSpan.ParseExact(Rest(a), @"h\:mm", CultureInfo.InvariantCulture))),
            ["up"] = new Command("up", (d, a) => d.Up()),
            ["back"] = new Command("back", (d, a) => d.Back()),
            ["wait"] = new Command("wait MS", (d, a) => d.Wait(int.Parse(a.Trim()))),
            ["scan"] = new Command("scan CODE", (d, a) => d.Scan(a.Trim())),
            ["finger"] = new Command("finger ok|fail", (d, a) => d.Finger(a.Trim() == "ok")),
            ["push"] = new Command("push TEXT", (d, a) => d.Push()),
            ["google"] = new Command("google EMAIL GIVEN FAMILY|cancel", (d, a) => d.Google(a))
        };

        readonly Assembly app;

        public DeviceHost(string dataDir = null, Assembly app = null)
        {
            DataDir = dataDir ?? Path.Combine(Path.GetTempPath(), "vtp-device");
            this.app = app ?? Assembly.Load("VTP.Droid");
        }

        public string DataDir { get; }

        // How long a command may keep the app busy before the screen is printed anyway.
        public int IdleCapMs { get; set; } = 30000;

        public bool FingerEnrolled
        {
            get => Phone.FingerEnrolled;
            set => Phone.FingerEnrolled = value;
        }

        // The app keeps its data under the home folder (SpecialFolder.Personal), so each device
        // gets its own by pointing HOME at its data folder before the app starts.
        public string Launch()
        {
            Directory.CreateDirectory(DataDir);
            Environment.SetEnvironmentVariable("HOME", DataDir);
            Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.Personal, Environment.SpecialFolderOption.DoNotVerify));
            Phone.DataDir = DataDir;
            Looper.Start();
            Looper.Invoke(Phone.Reset);
            Browser.Close();
            Phone.ExternalIntentHandler = Browser.Open;
            Phone.Launch(app);
            var first = Looper.Invoke(StandIn.Screen.Print);
            var now = Idle();
            return first == now ? now : first + now;
        }

        public string Screen()
        {
            Looper.WaitIdle(IdleCapMs);
            return Print();
        }

        string Idle()
        {
            Looper.WaitIdle(IdleCapMs);
            return Print();
        }

        // The browser, while open, is in front of the app.
        string Print() => Browser.IsOpen ? Browser.Print() : Looper.Invoke(StandIn.Screen.Print);

        string Do(Action action)
        {
            Looper.Invoke(action);
            return Idle();
        }

        public string Type(string id, string text) => Do(() => Input.Type(id, text));

        public string Click(string id) => Do(() => Input.Click(id));

        public string Select(string id, string choice) => Do(() => Input.Select(id, choice));

        public string Check(string id, bool? on = null) => Do(() => Input.Check(id, on));

        // Taps the field that opens the date picker (unless one is open), then sets the date and
        // presses OK.
        public string Date(string id, DateTime date)
        {
            if (!Looper.Invoke(() => Input.PickerOpen(typeof(DatePickerDialog))))
            {
                Click(id);
            }
            return Do(() => Input.SetDate(date.Year, date.Month, date.Day));
        }

        public string Time(string id, TimeSpan time)
        {
            if (!Looper.Invoke(() => Input.PickerOpen(typeof(TimePickerDialog))))
            {
                Click(id);
            }
            return Do(() => Input.SetTime(time.Hours, time.Minutes));
        }

        public string Up() => Do(Input.Up);

        public string Back() => Browser.IsOpen ? Do(Browser.Close) : Do(Input.Back);

        public string Wait(int ms)
        {
            System.Threading.Thread.Sleep(ms);
            return Idle();
        }

        public string Scan(string code) => Do(() => Input.Scan(code));

        public string Finger(bool ok) => Do(() => Input.Finger(ok));

        // The person signs in on the sign-in page the browser shows, as the Google account given, or cancels.
        public string Google(string account)
        {
            Browser.SignIn(account.Trim());
            return Idle();
        }

        // A push message reaches the app's messaging service off the UI thread, as on a device.
        public string Push()
        {
            var service = app.GetTypes().First(t => typeof(Firebase.Messaging.FirebaseMessagingService).IsAssignableFrom(t) && !t.IsAbstract);
            var instance = (Firebase.Messaging.FirebaseMessagingService)Activator.CreateInstance(service);
            System.Threading.Tasks.Task.Run(() => instance.OnMessageReceived(new Firebase.Messaging.RemoteMessage())).Wait();
            return Idle();
        }

        // One typed command line: its screen, or the error and the screen as it is.
        public string Run(string line)
        {
            line = line.Trim();
            var word = Word(line, 0).ToLowerInvariant();
            if (!Commands.TryGetValue(word, out var command))
            {
                return $"error: unknown command '{word}'; commands: {string.Join(", ", Commands.Values.Select(c => c.Usage))}\n";
            }
            try
            {
                return command.Run(this, Rest(line));
            }
            catch (Exception e) when (!(e is OutOfMemoryException))
            {
                var error = e is TargetInvocationException t && t.InnerException != null ? t.InnerException : e;
                if (error is ArgumentException || error is InvalidOperationException || error is FormatException)
                {
                    return $"error: {error.Message} (usage: {command.Usage})\n" + Idle();
                }
                Console.Error.WriteLine("crash: " + error);
                return $"crash {error.GetType().Name}: {error.Message}\n" + Idle();
            }
        }

        static string Word(string text, int index)
        {
            var words = text.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            return index < words.Length ? words[index] : "";
        }

        static string Rest(string text)
        {
            text = text.Trim();
            var space = text.IndexOf(' ');
            return space < 0 ? "" : text.Substring(space + 1).Trim();
        }
    }
}
