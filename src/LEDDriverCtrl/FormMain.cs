/*
 * Drives an LED driver through a COM port from a form. Load creates the library instance and lists
 * the ports. Open connects and copies the driver's current R, G, B PWM values and switch state
 * into the controls. After that, each slider or checkbox change sends one value to the driver, and
 * Save and Load ask the driver to store or restore its settings in EEPROM. The shared
 * _ignoreValueChangedEvent flag, while true, keeps control changes made by code from being sent
 * back to the driver.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace LEDDriverCtrl
{
    public partial class FormMain : Form
    {
        /// <summary>
        /// LED ドライバライブラリのインスタンス
        /// </summary>
        private LEDDriverCtrlLibrary.LEDDriver _led = null;
        /// <summary>
        /// 操作値変更イベントで制御を行わないことを制御する
        /// </summary>
        private bool _ignoreValueChangedEvent = true;

        #region 初期化・終了処理
        public FormMain()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Every other handler uses _led without a null check, so they rely on this running first.
        /// </summary>
        private void FormMain_Load(object sender, EventArgs e)
        {
            // LED ドライバライブラリのインスタンスを作成
            _led = new LEDDriverCtrlLibrary.LEDDriver();

            // COMポートを列挙し、コンボボックスに設定
            _comboBox_PortName.Items.AddRange(
                LEDDriverCtrlLibrary.LEDDriver.EnumComPort());
        }

        /// <summary>
        /// Nulling the field after Dispose makes any later pass through this handler skip the
        /// dispose.
        /// </summary>
        private void FormMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // LED ドライバライブラリのインスタンスを破棄
            if (_led != null)
            {
                _led.Dispose();
                _led = null;
            }
        }
        #endregion

        #region フォームコントロールイベント処理

        /// <summary>
        /// The port name comes from the combo box text, so a typed name not in the enumerated list
        /// is also tried.
        /// </summary>
        private void _button_COMOpen_Click(object sender, EventArgs e)
        {
            try
            {
                // COMポートをオープン
                _led.Open(_comboBox_PortName.Text);

                // 現在のドライバの設定をイベントを発火せずにスライダーのつまみに反映
                _ignoreValueChangedEvent = true;
                // Setting TrackBar.Value raises ValueChanged when the value differs, so the flag
                // set just above stops these assignments from being written straight back to the
                // driver.
                LEDDriverCtrlLibrary.LEDPWMValue rgb = _led.GetLEDOutput();
                _trackBar_R.Value = rgb.Red;
                _trackBar_G.Value = rgb.Green;
                _trackBar_B.Value = rgb.Blue;
                _checkBox_SW.Checked = _led.GetLEDSwitch();

                // コントロールボタンの活性制御
                _groupBox_Ctrl.Enabled = true;
                // The group box starts disabled in the designer, so its sliders, checkbox and
                // buttons become usable only after a successful open.
                _toolStripStatusLabel_Message.Text = "オープンできました。";

                // ボタンの状態遷移
                _button_COMOpen.Enabled = false;
                _button_COMClose.Enabled = true;
            }
            catch (Exception ex)
            {
                _toolStripStatusLabel_Message.Text =
                    "失敗 : " + ex.Message;
            }

            // This runs after both the success and the failure path, so from here on control
            // changes reach the driver.
            _ignoreValueChangedEvent = false;
        }

        /// <summary>
        /// The buttons are switched back after the try block, so Open becomes available again even
        /// when Dispose throws.
        /// </summary>
        private void _button_COMClose_Click(object sender, EventArgs e)
        {
            try
            {
                // LED ドライバライブラリのインスタンスを破棄
                _led.Dispose();

                // コントロールボタンの活性制御
                _groupBox_Ctrl.Enabled = false;
                _toolStripStatusLabel_Message.Text =
                    "オープンしてください。";
            }
            catch (Exception ex)
            {
                _toolStripStatusLabel_Message.Text =
                    "失敗 : " + ex.Message;
            }

            // ボタンの状態遷移
            _button_COMOpen.Enabled = true;
            _button_COMClose.Enabled = false;
        }

        /// <summary>
        /// The slider range is 0 to 255, so the Byte cast keeps the value unchanged; a slider at
        /// 200 sends 200 as the red PWM value.
        /// </summary>
        private void _trackBar_R_ValueChanged(object sender, EventArgs e)
        {
            // Ignoring the event here covers both the initial state and the updates made by Open
            // and Load.
            if (_ignoreValueChangedEvent)
            {
                return;
            }

            try
            {
                // 赤LED の PWM 値を変更
                _led.SetLEDOutput(
                    LEDDriverCtrlLibrary.CtrlLEDType.Red,
                    (Byte)_trackBar_R.Value);
                _toolStripStatusLabel_Message.Text =
                    "赤 LED PWM 値変更に成功。";
            }
            catch (Exception ex)
            {
                _toolStripStatusLabel_Message.Text =
                    "失敗 : " + ex.Message;
            }
        }

        /// <summary>
        /// Same pattern as the red slider, sending the green channel.
        /// </summary>
        private void _trackBar_G_ValueChanged(object sender, EventArgs e)
        {
            if (_ignoreValueChangedEvent)
            {
                return;
            }

            try
            {
                // 緑LED の PWM 値を変更
                _led.SetLEDOutput(
                    LEDDriverCtrlLibrary.CtrlLEDType.Green,
                    (Byte)_trackBar_G.Value);
                _toolStripStatusLabel_Message.Text =
                    "緑 LED PWM 値変更に成功。";
            }
            catch (Exception ex)
            {
                _toolStripStatusLabel_Message.Text =
                    "失敗 : " + ex.Message;
            }
        }

        /// <summary>
        /// Same pattern as the red slider, sending the blue channel.
        /// </summary>
        private void _trackBar_B_ValueChanged(object sender, EventArgs e)
        {
            if (_ignoreValueChangedEvent)
            {
                return;
            }

            try
            {
                // 青LED の PWM 値を変更
                _led.SetLEDOutput(
                    LEDDriverCtrlLibrary.CtrlLEDType.Blue,
                    (Byte)_trackBar_B.Value);
                _toolStripStatusLabel_Message.Text =
                    "青 LED PWM 値変更に成功。";
            }
            catch (Exception ex)
            {
                _toolStripStatusLabel_Message.Text =
                    "失敗 : " + ex.Message;
            }
        }

        /// <summary>
        /// Sends the checkbox state as the on or off switch; the update made by Open is skipped by
        /// the flag.
        /// </summary>
        private void _checkBox_SW_CheckedChanged(object sender, EventArgs e)
        {
            if (_ignoreValueChangedEvent)
            {
                return;
            }

            try
            {
                // LED 点灯制御
                _led.SetLEDSwitch(_checkBox_SW.Checked);
                _toolStripStatusLabel_Message.Text =
                    "LED 点灯制御に成功。";
            }
            catch (Exception ex)
            {
                _toolStripStatusLabel_Message.Text =
                    "失敗 : " + ex.Message;
            }
        }

        /// <summary>
        /// Asks the driver to store its current settings in EEPROM; nothing in the form changes on
        /// success.
        /// </summary>
        private void _button_Save_Click(object sender, EventArgs e)
        {
            try
            {
                _led.SaveEEPROM();
                _toolStripStatusLabel_Message.Text = "保存成功。";
            }
            catch (Exception ex)
            {
                _toolStripStatusLabel_Message.Text =
                    "失敗 : " + ex.Message;
            }
        }

        /// <summary>
        /// After the driver reloads from EEPROM, the new PWM values are read back so the sliders
        /// show them. Only the three sliders are refreshed here; the switch checkbox is left as it
        /// was.
        /// </summary>
        private void _button_Load_Click(object sender, EventArgs e)
        {
            try
            {
                // EEPROMから読み込み
                _led.LoadEEPROM();

                // 状態を反映
                _ignoreValueChangedEvent = true;

                LEDDriverCtrlLibrary.LEDPWMValue rgb = _led.GetLEDOutput();
                _trackBar_R.Value = rgb.Red;
                _trackBar_G.Value = rgb.Green;
                _trackBar_B.Value = rgb.Blue;

                // Cleared only on success, once the three slider updates have been made without
                // sending them.
                _ignoreValueChangedEvent = false;

                _toolStripStatusLabel_Message.Text = "読み込み成功。";
            }
            catch (Exception ex)
            {
                _toolStripStatusLabel_Message.Text =
                    "失敗 : " + ex.Message;
            }
        }
        #endregion
    }
}
