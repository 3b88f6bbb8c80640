/*
 * Tests LEDDriver against the board at the port named by the LEDDRIVER_PORT environment variable
 * and against scripted boards on a Cable. Board.Use opens a new LEDDriver for each action and
 * disposes it afterwards, so only the board's own state carries over from one call or test to the
 * next. Cable starts socat to create two linked pseudo terminals. A test opens Far as the board
 * side with its own answer loop and gives Near to the driver, which lets it check replies such as
 * NG answers or silence.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Threading;
using System.Threading.Tasks;
using LEDDriverCtrlLibrary;
using Xunit;

// 全テストで 1 台の代役ボードを共有するため、並列実行しない
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LEDDriverCtrl.Tests
{
    /// <summary>
    /// stubs/led-driver.sh が用意した代役ボード
    /// </summary>
    static class Board
    {
        /// <summary>
        /// Read once, when Board is first used; null if the variable is unset.
        /// </summary>
        public static readonly string Port =
            Environment.GetEnvironmentVariable("LEDDRIVER_PORT");

        public static LEDPWMValue Rgb(byte red, byte green, byte blue)
        {
            return new LEDPWMValue() { Red = red, Green = green, Blue = blue };
        }

        /// <summary>
        /// 代役ボードに LEDDriver で接続して操作し、クローズする
        /// </summary>
        public static void Use(Action<LEDDriver> action)
        {
            // The using block disposes the driver even when an assertion inside the action throws,
            // so the port is free for the next test.
            using (LEDDriver driver = new LEDDriver())
            {
                driver.Open(Port);
                action(driver);
            }
        }
    }

    /// <summary>
    /// テスト専用の仮想シリアルケーブル (socat の pty ペア)
    /// </summary>
    sealed class Cable : IDisposable
    {
        /// <summary>
        /// A random folder for each Cable keeps the link names of different cables apart.
        /// </summary>
        private readonly string _folder =
            Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        private readonly Process _socat;

        public string Near { get { return Path.Combine(_folder, "near"); } }
        public string Far { get { return Path.Combine(_folder, "far"); } }

        public Cable()
        {
            Directory.CreateDirectory(_folder);
            // socat links each pty to a name in the folder. raw,echo=0 stops the terminals from
            // echoing or changing bytes, so the CR LF lines pass through unchanged.
            _socat = Process.Start("socat", string.Format(
                "pty,raw,echo=0,link={0} pty,raw,echo=0,link={1}", Near, Far));
            // socat creates the links after it starts, so the constructor polls every 50 ms until
            // both exist before anything opens them.
            while (!File.Exists(Near) || !File.Exists(Far))
            {
                Thread.Sleep(50);
            }
        }

        public void Dispose()
        {
            // Waits for socat to exit before the folder is deleted; the recursive delete removes
            // the link files with the folder.
            _socat.Kill();
            _socat.WaitForExit();
            Directory.Delete(_folder, true);
        }
    }

    public class LEDDriverTests
    {
        [Fact]
        public void SetLEDOutputSetsAllThreeColours()
        {
            LEDPWMValue rgb = new LEDPWMValue();
            Board.Use(d =>
            {
                d.SetLEDOutput(Board.Rgb(0xA1, 0xB2, 0xC3));
                rgb = d.GetLEDOutput();
            });
            Assert.Equal(Board.Rgb(0xA1, 0xB2, 0xC3), rgb);
        }

        [Fact]
        public void GetLEDOutputReadsOneColour()
        {
            byte[] values = null;
            Board.Use(d =>
            {
                d.SetLEDOutput(Board.Rgb(0x1A, 0x2B, 0x3C));
                // Reads one colour per call, in Red, Green, Blue order, to compare against the
                // bytes set above.
                values = new byte[] {
                    d.GetLEDOutput(CtrlLEDType.Red),
                    d.GetLEDOutput(CtrlLEDType.Green),
                    d.GetLEDOutput(CtrlLEDType.Blue) };
            });
            Assert.Equal(new byte[] { 0x1A, 0x2B, 0x3C }, values);
        }

        [Fact]
        public void CommandsOnClosedDriverThrow()
        {
            // Never opened, so each of the eight commands must throw LEDDriverException.
            LEDDriver driver = new LEDDriver();
            Action[] commands = {
                () => driver.SetLEDOutput(CtrlLEDType.Red, 1),
                () => driver.SetLEDOutput(new LEDPWMValue()),
                () => driver.GetLEDOutput(CtrlLEDType.Red),
                () => driver.GetLEDOutput(),
                () => driver.SetLEDSwitch(true),
                () => driver.GetLEDSwitch(),
                driver.SaveEEPROM,
                driver.LoadEEPROM };
            foreach (Action command in commands)
            {
                Assert.Throws<LEDDriverException>(command);
            }
        }

        [Fact]
        public void OpenOnOpenDriverThrows()
        {
            Board.Use(d =>
            {
                // A second Open must fail and leave the first connection open.
                Assert.Throws<LEDDriverException>(() => d.Open(Board.Port));
                Assert.True(d.IsOpen);
            });
        }

        [Fact]
        public void NgAnswerThrowsWithTheAnswer()
        {
            using (Cable cable = new Cable())
            using (SerialPort board = new SerialPort(cable.Far, 38400))
            using (LEDDriver driver = new LEDDriver())
            {
                // GS にだけ答え、ほかは NG を返すボード
                board.NewLine = "\r\n";
                board.Open();
                // Only GS gets an OK answer, so Open succeeds here, while the command sent by
                // SaveEEPROM gets an NG reply. The test expects the raw reply NGSV in the
                // exception message.
                Task.Run(() =>
                {
                    while (true)
                    {
                        string line = board.ReadLine();
                        board.WriteLine(line == "GS" ? "OKGS:0" : "NG" + line);
                    }
                });
                driver.Open(cable.Near);
                LEDDriverException e = Assert.Throws<LEDDriverException>(
                    () => driver.SaveEEPROM());
                Assert.Contains("NGSV", e.Message);
            }
        }

        [Fact]
        public void OpenFailsWhenNothingAnswers()
        {
            // Nothing reads Far, so nothing answers the driver's first command.
            using (Cable cable = new Cable())
            using (LEDDriver driver = new LEDDriver())
            {
                LEDDriverException e = Assert.Throws<LEDDriverException>(
                    () => driver.Open(cable.Near));
                // The outer message reports the failed first connection and the inner exception
                // the receive timeout, and IsOpen must be false afterwards.
                Assert.Equal("初回接続に失敗しました。", e.Message);
                Assert.Equal("受信待ち中タイムアウトしました。", e.InnerException.Message);
                Assert.False(driver.IsOpen);
            }
        }
    }
}
