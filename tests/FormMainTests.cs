/*
 * Drives FormMain the way a user would: it types a port name, clicks buttons with PerformClick and
 * sets track bar and check box values, then checks the status bar text, which controls are enabled
 * and where the sliders sit. Board setup and read-back go through Board.Use, which opens its own
 * LEDDriver on the same port, so tests that read back first close the form's connection with
 * _button_COMClose. xUnit builds a new instance for each test, so every test gets its own form,
 * shown in the constructor and closed in Dispose. One test puts a scripted board on a Cable to
 * record exactly which commands the form sends.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using LEDDriverCtrlLibrary;
using Xunit;

namespace LEDDriverCtrl.Tests
{
    /// <summary>
    /// FormMain をユーザーと同じように操作する
    /// </summary>
    public sealed class FormMainTests : IDisposable
    {
        private readonly FormMain _form = new FormMain();

        public FormMainTests()
        {
            // Showing the form creates the control handles and makes the buttons visible, which
            // PerformClick needs before it raises Click.
            _form.Show();
        }

        public void Dispose()
        {
            _form.Close();
        }

        /// <summary>
        /// Also searches nested controls, so controls inside group boxes are found. An unknown name
        /// makes [0] throw IndexOutOfRangeException and a control of another type fails the cast,
        /// and either one fails the test.
        /// </summary>
        private T Find<T>(string name) where T : Control
        {
            return (T)_form.Controls.Find(name, true)[0];
        }

        private string Status
        {
            // The form writes its messages into the first item of the status strip.
            get { return Find<StatusStrip>("statusStrip1").Items[0].Text; }
        }

        private bool CtrlEnabled
        {
            // The tests read this group box's Enabled as the form's open state: true after a
            // successful open, false after a failed open or a close.
            get { return Find<GroupBox>("_groupBox_Ctrl").Enabled; }
        }

        private int[] Sliders
        {
            get
            {
                // Returned in red, green, blue order, matching the arrays the tests expect and the
                // argument order of Board.Rgb.
                return new[] { "_trackBar_R", "_trackBar_G", "_trackBar_B" }
                    .Select(name => Find<TrackBar>(name).Value).ToArray();
            }
        }

        private void Click(string button)
        {
            Find<Button>(button).PerformClick();
        }

        private void Open(string port)
        {
            // Text is set instead of picking an item, so a pty path that is not in the enumerated
            // list can still be opened.
            Find<ComboBox>("_comboBox_PortName").Text = port;
            Click("_button_COMOpen");
        }

        [Fact]
        public void StartListsSerialPorts()
        {
            // The combo box must hold the same names, in the same order, as LEDDriver.EnumComPort
            // returns.
            Assert.Equal(LEDDriver.EnumComPort(),
                Find<ComboBox>("_comboBox_PortName").Items.Cast<string>());
        }

        [Fact]
        public void OpenShowsBoardSetting()
        {
            // Board.Use closes its connection before returning, so the form can then open the port
            // and must read 0x11, 0x22, 0x33 and the switch from the board.
            Board.Use(d =>
            {
                d.SetLEDOutput(Board.Rgb(0x11, 0x22, 0x33));
                d.SetLEDSwitch(true);
            });
            Open(Board.Port);
            Assert.Equal("オープンできました。", Status);
            Assert.Equal(new[] { 0x11, 0x22, 0x33 }, Sliders);
            Assert.True(Find<CheckBox>("_checkBox_SW").Checked);
            Assert.True(CtrlEnabled);
        }

        [Fact]
        public void OpenOfMissingPortEnablesNothing()
        {
            // This path does not exist, so opening fails and the form must leave the LED controls
            // and the close button disabled.
            Open("/dev/LEDDriverNone");
            Assert.StartsWith("失敗 : ", Status);
            Assert.False(CtrlEnabled);
            Assert.False(Find<Button>("_button_COMClose").Enabled);
        }

        [Fact]
        public void CloseDisablesAndAllowsReopen()
        {
            Open(Board.Port);
            Click("_button_COMClose");
            Assert.Equal("オープンしてください。", Status);
            Assert.False(CtrlEnabled);
            Open(Board.Port);
            Assert.Equal("オープンできました。", Status);
        }

        [Fact]
        public void ReopenSendsNothingBackToTheBoard()
        {
            using (Cable cable = new Cable())
            using (SerialPort board = new SerialPort(cable.Far, 38400))
            {
                // 受けたコマンドを記録し、GD には rgb を返すボード
                string rgb = "00,00,00";
                // The board side is scripted: it records each line it gets, answers GD with the
                // current rgb text and answers everything else with OKGS:0.
                List<string> commands = new List<string>();
                board.NewLine = "\r\n";
                board.Open();
                // The lambda captures the variable rgb, so assigning it below changes the answer
                // to later GD commands.
                Task.Run(() =>
                {
                    while (true)
                    {
                        string line = board.ReadLine();
                        commands.Add(line);
                        board.WriteLine(line == "GD" ? "OKGD:" + rgb : "OKGS:0");
                    }
                });
                Open(cable.Near);
                Click("_button_COMClose");
                rgb = "01,02,03";
                // Cleared so that only the commands of the second open are compared.
                commands.Clear();
                Open(cable.Near);
                Assert.Equal(new[] { 1, 2, 3 }, Sliders);
                // The expected list holds only reads, with no SR, SG, SB or SD, so moving the
                // sliders to the values read must not send them back to the board.
                Assert.Equal(new[] { "GS", "GS", "GD", "GS" }, commands);
            }
        }

        [Fact]
        public void SlidersSendTheirColour()
        {
            // The board starts from a default LEDPWMValue, so the values checked at the end come
            // only from the sliders.
            Board.Use(d => d.SetLEDOutput(new LEDPWMValue()));
            Open(Board.Port);
            // Setting Value raises the track bar's ValueChanged when the value changes, and the
            // form sends that colour; the status is checked after each slider.
            Find<TrackBar>("_trackBar_R").Value = 0x12;
            Assert.Equal("赤 LED PWM 値変更に成功。", Status);
            Find<TrackBar>("_trackBar_G").Value = 0x34;
            Assert.Equal("緑 LED PWM 値変更に成功。", Status);
            Find<TrackBar>("_trackBar_B").Value = 0x56;
            Assert.Equal("青 LED PWM 値変更に成功。", Status);
            // The form's connection is closed first so that Board.Use can open the same port to
            // read the result.
            Click("_button_COMClose");
            LEDPWMValue rgb = new LEDPWMValue();
            Board.Use(d => rgb = d.GetLEDOutput());
            Assert.Equal(Board.Rgb(0x12, 0x34, 0x56), rgb);
        }

        [Fact]
        public void CheckBoxSwitchesLeds()
        {
            Board.Use(d => d.SetLEDSwitch(false));
            Open(Board.Port);
            // Changing Checked from false raises CheckedChanged, which makes the form send the
            // switch state.
            Find<CheckBox>("_checkBox_SW").Checked = true;
            Assert.Equal("LED 点灯制御に成功。", Status);
            Click("_button_COMClose");
            bool sw = false;
            Board.Use(d => sw = d.GetLEDSwitch());
            Assert.True(sw);
        }

        [Fact]
        public void SaveStoresSettingInEeprom()
        {
            Board.Use(d => d.SetLEDOutput(Board.Rgb(1, 2, 3)));
            Open(Board.Port);
            Click("_button_Save");
            Assert.Equal("保存成功。", Status);
            Click("_button_COMClose");
            LEDPWMValue rgb = new LEDPWMValue();
            Board.Use(d =>
            {
                // The output is overwritten with a default value before LoadEEPROM, so reading 1,
                // 2, 3 afterwards proves they came from the EEPROM the form saved to.
                d.SetLEDOutput(new LEDPWMValue());
                d.LoadEEPROM();
                rgb = d.GetLEDOutput();
            });
            Assert.Equal(Board.Rgb(1, 2, 3), rgb);
        }

        [Fact]
        public void LoadShowsEepromSetting()
        {
            Board.Use(d =>
            {
                // The EEPROM holds 4, 5, 6 while the output is 7, 8, 9, so the form opens showing
                // 7, 8, 9 and only Load can bring the sliders to 4, 5, 6.
                d.SetLEDOutput(Board.Rgb(4, 5, 6));
                d.SaveEEPROM();
                d.SetLEDOutput(Board.Rgb(7, 8, 9));
            });
            Open(Board.Port);
            Click("_button_Load");
            Assert.Equal("読み込み成功。", Status);
            Assert.Equal(new[] { 4, 5, 6 }, Sliders);
            Click("_button_COMClose");
            LEDPWMValue rgb = new LEDPWMValue();
            // Reading the board afterwards checks that Load also changed the board's current
            // output, not just the sliders.
            Board.Use(d => rgb = d.GetLEDOutput());
            Assert.Equal(Board.Rgb(4, 5, 6), rgb);
        }
    }
}
