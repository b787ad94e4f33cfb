/*
 * Drives the calculator screen. Key presses go through Key to the model, and its X register value
 * and mode flags reach the view through property change notices. An error from a key press becomes
 * either an error value on the display or a full error view with the button history. Popup menu
 * state, toolbar visibility, layout width and the indicator demonstration toggle are also kept
 * here, and most commands open modal pages and then hide the popup menu. Platform vibrator and
 * sound services are fetched once in the constructor and used for per-key feedback.
 */
using fx995.Common;
using fx995.Enums;
using fx995.Models;
using fx995.NControls.Menus;
using fx995.NControls.Numbers;
using fx995.Resources;
using fx995.Views;
using System;
using System.Diagnostics;
using System.Text;
using System.Windows.Input;
using Xamarin.Forms;

using Core;
using Core.Enums;
using Core.Numbers;

namespace fx995.ViewModels
{
    public class MainViewModel : AbstractViewModel
    {
        /// <summary>
        /// Must be assigned before any key command or indicator property is read; nothing in this
        /// class creates it.
        /// </summary>
        public MainModel Model;

        public NumberPanel NumPanel { get; set; }
        public Menu Menu { get; set; }

        /// <summary>
        /// Does nothing while Menu is unset.
        /// </summary>
        private void SetPopupMenuVisibility(bool isVisible)
        {
            if (Menu == null)
                return;
            Menu.IsVisible = isVisible;
        }

        private ICommand _showPopupMenuCommand;
        /// <summary>
        /// Each command is created on first read and cached, so bindings get the same instance
        /// every time.
        /// </summary>
        public ICommand ShowPopupMenuCommand
        {
            get
            {
                return _showPopupMenuCommand
                    ?? (_showPopupMenuCommand = new DelegateCommand(ShowPopupMenu));
            }
        }
        private void ShowPopupMenu(object param)
        {
            SetPopupMenuVisibility(!Menu.IsVisible);
        }

        private ICommand _showMenuCommand;
        public ICommand ShowMenuCommand
        {
            get
            {
                return _showMenuCommand
                    ?? (_showMenuCommand = new DelegateCommand(ShowMenu));
            }
        }
        /// <summary>
        /// A parameter whose text parses as a bool, such as "False", sets toolbar visibility; any
        /// other text leaves it unchanged, and the popup menu is closed either way.
        /// </summary>
        private void ShowMenu(object param)
        {
            bool isToolbarVisible;
            if (bool.TryParse(param.ToString(), out isToolbarVisible))
            {
                IsToolbarVisible = isToolbarVisible;
            }
            SetPopupMenuVisibility(false);
        }

        private ICommand _showBacksideCommand;
        public ICommand ShowBacksideCommand
        {
            get
            {
                return _showBacksideCommand
                    ?? (_showBacksideCommand = new DelegateCommand(ShowBackside));
            }
        }
        /// <summary>
        /// The popup menu is hidden only after the modal push has completed.
        /// </summary>
        private async void ShowBackside(object param)
        {
            var view = new BacksidePage();

            await Navigation.PushModalAsync(view);

            SetPopupMenuVisibility(false);
        }

        private ICommand _showAboutCommand;
        public ICommand ShowAboutCommand
        {
            get
            {
                return _showAboutCommand
                    ?? (_showAboutCommand = new DelegateCommand(ShowAbout));
            }
        }
        private async void ShowAbout(object param)
        {
            var view = new AboutPage();
            var viewModel = new HtmlViewModel("fx995.Htmls.about_<CUL>.html");
            view.BindingContext = viewModel;

            await Navigation.PushModalAsync(view);

            SetPopupMenuVisibility(false);
        }

        private ICommand _showHelpCommand;
        public ICommand ShowHelpCommand
        {
            get
            {
                return _showHelpCommand
                    ?? (_showHelpCommand = new DelegateCommand(ShowHelp));
            }
        }
        private async void ShowHelp(object param)
        {
            var view = new HelpPage();
            var viewModel = new HtmlViewModel("fx995.Htmls.help_<CUL>.html");
            view.BindingContext = viewModel;

            await Navigation.PushModalAsync(view);

            SetPopupMenuVisibility(false);
        }

        private ICommand _showSettingCommand;
        public ICommand ShowSettingCommand
        {
            get
            {
                return _showSettingCommand
                    ?? (_showSettingCommand = new DelegateCommand(ShowSetting));
            }
        }
        private async void ShowSetting(object param)
        {
            var view = new SettingPage();
            var viewModel = new SettingViewModel();
            // The callback is wired before Restore because restoring the decimal mark goes through
            // its setter, which invokes the callback.
            viewModel.RedrawPeriodCallback = NumPanel.RedrawPeriod;
            viewModel.Restore();
            view.BindingContext = viewModel;

            await Navigation.PushModalAsync(view);

            SetPopupMenuVisibility(false);
        }

        private bool _inDemonstration;

        private ICommand _showAllIndicatorCommand;
        public ICommand ShowAllIndicatorCommand
        {
            get
            {
                return _showAllIndicatorCommand
                    ?? (_showAllIndicatorCommand = new DelegateCommand(ShowAllIndicator));
            }
        }
        private void ShowAllIndicator(object param)
        {
            // Demonstration makes every indicator property return true; UpdateStatus then tells
            // the view to re-read them all.
            _inDemonstration = !_inDemonstration;
            UpdateStatus();

            SetPopupMenuVisibility(false);
        }

        private ICommand _developCommand;
        public ICommand DevelopCommand
        {
            get
            {
                return _developCommand
                    ?? (_developCommand = new DelegateCommand(Develop));
            }
        }
        private async void Develop(object param)
        {
            var view = new DevPage();
            // The developer page binds to this same view model instead of a new one.
            view.BindingContext = this;

            await Navigation.PushModalAsync(view);
        }

        private ICommand _keyCommand;
        public ICommand KeyCommand
        {
            get
            {
                return _keyCommand
                    ?? (_keyCommand = new DelegateCommand(Key));
            }
        }
        private void Key(object param)
        {
            // Feedback and menu hiding come before the type check, so even a rejected parameter
            // still sounds, vibrates and closes the menu.
            KeyEffect();
            SetPopupMenuVisibility(false);

            try
            {
                if (param.GetType() != typeof(Buttons))
                {
                    DependencyService.Get<IToast>
                        ().Show("パラメータがButtonsではない。");
                    return;
                }

                var btn = (Buttons)param;
                // PushKey returns the key the button resolved to, which decides the parenthesis
                // level below and whether to clear.
                var key = Model.PushKey(btn);

                var value = Model.XRegisterValue.Clone();
                // Only an opening parenthesis keeps the model's current KakkoLevel on the shown
                // value; every other key sets it to 0.
                value.KakkoLevel = key == Keys.KakkoOpen ? Model.KakkoLevel : 0;
                XRegisterValue = value;
                UpdateStatus();
                // Ac runs Clear after the status update: the register goes back to 0, the display
                // text to empty, the toolbar to visible, and the error view is left.
                if (key == Keys.Ac)
                    Clear();
            }
            catch (LimitOverException)
            {
                // A LimitOverException keeps the normal view and shows a fixed error value and
                // display text.
                XRegisterValue = new ErrorValue("-E10-");
                XRegisterDisplay = "-E-";
            }
            catch (Exception e)
            {
                // Any other exception switches to the error view, whose text holds the button
                // history and the exception details.
                XRegisterValue = new ErrorValue("-E11-");
                IsErrorView = true;
                ErrorMessage = GetErrorMessage(e);
            }
        }

        IVibrator _vibrator;
        ISound _sound;
        /// <summary>
        /// Sound plays at the stored SettingModel volume and vibration lasts 40 ms, each only when
        /// its setting is on.
        /// </summary>
        private void KeyEffect()
        {
            if (SettingModel.IsSoundEffect == true)
            {
                _sound.Play(SettingModel.SoundVolume);
            }

            if (SettingModel.IsVibrate == true)
            {
                _vibrator.Vibrate(40L);
            }
        }

        /// <summary>
        /// Recurses into inner exceptions first, so inner details come before outer ones and the
        /// button history repeats once per level; with one inner exception the text is history,
        /// history, inner type, message and stack, then outer type, message and stack.
        /// </summary>
        private string GetErrorMessage(Exception e)
        {
            var sb = new StringBuilder();
            sb.AppendLine(Model.GetButtonHistory());
            if (e.InnerException != null)
                sb.AppendLine(GetErrorMessage(e.InnerException));
            sb.AppendLine(e.GetType().FullName);
            sb.AppendLine(e.Message);
            sb.AppendLine(e.StackTrace);
            return sb.ToString();
        }

        private string _xRegisterDisplay;
        public string XRegisterDisplay
        {
            get { return _xRegisterDisplay; }
            set
            {
                if (_xRegisterDisplay != value)
                {
                    _xRegisterDisplay = value;
                    RaisePropertyChanged("XRegisterDisplay");
                }
            }
        }

        private IValue _xRegisterValue;
        public IValue XRegisterValue
        {
            get { return _xRegisterValue; }
            set
            {
                // Unlike the other setters, this one notifies on every assignment, even with the
                // same value.
                _xRegisterValue = value;
                RaisePropertyChanged("XRegisterValue");
            }
        }

        private bool _isErrorView = false;
        public bool IsErrorView
        {
            get { return _isErrorView; }
            set
            {
                if (_isErrorView != value)
                {
                    _isErrorView = value;
                    // IsNormalView is derived from this flag and has no setter, so its change is
                    // raised here.
                    RaisePropertyChanged("IsNormalView");
                    RaisePropertyChanged("IsErrorView");
                }
            }
        }
        public bool IsNormalView { get { return !IsErrorView; } }

        private string _errorMessage;
        public string ErrorMessage
        {
            get { return _errorMessage; }
            set
            {
                if (_errorMessage != value)
                {
                    _errorMessage = value;
                    RaisePropertyChanged("ErrorMessage");
                }
            }
        }

        private double _deviceWidth;
        public double DeviceWidth
        {
            get { return _deviceWidth; }
            set
            {
                // Differences no larger than double.Epsilon count as equal and raise no notice.
                if (Math.Abs(_deviceWidth - value) > double.Epsilon)
                {
                    _deviceWidth = value;
                    RaisePropertyChanged("DeviceWidth");
                }
            }
        }

        /// <summary>
        /// A wide display gets width = height × 62/95 (62.0 keeps this in floating point, since
        /// 62/95 in integers is 0). For 1536×2048 the ratio is 1.33, which is at most 1.53, so
        /// width becomes 2048×62/95 ≈ 1336.6; 1080×1920 has a ratio of 1.78 and keeps 1080.
        /// </summary>
        public void SetViewSize(double width, double height)
        {
            if (IsWideDisplay(width, height))
            {
                width = height * (62.0 / 95);
            }
            DeviceWidth = width;
        }

        /// <summary>
        /// height/width ≤ 1.53 counts as wide; 95/62 ≈ 1.532, so a narrowed width lands just past
        /// this threshold.
        /// </summary>
        private bool IsWideDisplay(double width, double height) { return (height / width) <= 1.53; }

        private double _lcdHeight;
        public double LcdHeight
        {
            get { return _lcdHeight; }
            set
            {
                // Raises no notice for LcdHeight itself; the first call reveals the full layout
                // through ShowAllItems.
                _lcdHeight = value;
                ShowAllItems();
            }
        }

        public double ToolbarHeight { get; set; }

        private bool _isToolbarVisible;
        public bool IsToolbarVisible
        {
            get { return _isToolbarVisible; }
            set
            {
                if (_isToolbarVisible != value)
                {
                    _isToolbarVisible = value;
                    // IsMenuVisible is the inverse of this flag, so it is notified alongside it.
                    RaisePropertyChanged("IsMenuVisible");
                    RaisePropertyChanged("IsToolbarVisible");
                }
            }
        }
        public bool IsMenuVisible { get { return !IsToolbarVisible; } }

        public bool IsDebugMode { get { return false; } }
        public bool IsReleaseMode { get { return !IsDebugMode; } }

        private double _fullOpacity = 0f;
        /// <summary>
        /// Shared setter for double properties: assigns and notifies only when the value differs by
        /// more than double.Epsilon.
        /// </summary>
        private void SetOpacity(ref double prop, double val, string propName)
        {
            if (Math.Abs(prop - val) > double.Epsilon)
            {
                prop = val;
                RaisePropertyChanged(propName);
            }
        }
        public double FullOpacity { get { return _fullOpacity; } set { SetOpacity(ref _fullOpacity, value, "FullOpacity"); } }

        /// <summary>
        /// The indicator properties are computed and have no setters, so this must run after
        /// anything that can change the model's modes or the demonstration flag.
        /// </summary>
        private void UpdateStatus()
        {
            RaisePropertyChanged("IsInverse");
            RaisePropertyChanged("HasMemory");

            RaisePropertyChanged("IsConstantCalc");

            RaisePropertyChanged("IsDegree");
            RaisePropertyChanged("IsRadian");
            RaisePropertyChanged("IsGrade");
            RaisePropertyChanged("IsFix");
            RaisePropertyChanged("IsSci");

            RaisePropertyChanged("IsBinary");
            RaisePropertyChanged("IsOctal");
            RaisePropertyChanged("IsHexadecimal");
            RaisePropertyChanged("IsSd");
        }

        public bool IsInverse { get { return _inDemonstration || Model.IsInverse; } }
        public bool HasMemory { get { return _inDemonstration || Model.Calculator.HasMemory; } }
        public bool IsConstantCalc { get { return _inDemonstration || Model.Calculator.IsConstantCalc; } }
        /// <summary>
        /// The angle and digit indicators light only in decimal base, but demonstration overrides
        /// that.
        /// </summary>
        public bool IsDegree { get { return _inDemonstration || (IsDeciaml && CalcState.Angle == ModeAngles.Degree); } }
        public bool IsRadian { get { return _inDemonstration || (IsDeciaml && CalcState.Angle == ModeAngles.Radian); } }
        public bool IsGrade { get { return _inDemonstration || (IsDeciaml && CalcState.Angle == ModeAngles.Grade); } }
        public bool IsFix { get { return _inDemonstration || (IsDeciaml && CalcState.Digit == ModeDigits.Fix); } }
        public bool IsSci { get { return _inDemonstration || (IsDeciaml && CalcState.Digit == ModeDigits.Sci); } }
        public bool IsBinary { get { return _inDemonstration || CalcState.BaseNumber == ModeBaseNumbers.Binary; } }
        public bool IsOctal { get { return _inDemonstration || CalcState.BaseNumber == ModeBaseNumbers.Octal; } }
        public bool IsHexadecimal { get { return _inDemonstration || CalcState.BaseNumber == ModeBaseNumbers.Hexadecimal; } }
        public bool IsSd { get { return _inDemonstration || CalcState.IsSD; } }

        /// <summary>
        /// True when none of the binary, octal or hexadecimal indicators is on; it is false in
        /// demonstration, but each caller checks _inDemonstration first.
        /// </summary>
        private bool IsDeciaml { get { return !(IsBinary || IsOctal || IsHexadecimal); } }

        public MainViewModel()
        {
            // Runs first so the register, display and view flags start in a known state.
            Clear();

            _vibrator = DependencyService.Get<IVibrator>();
            _sound = DependencyService.Get<ISound>();
        }

        /// <summary>
        /// Resets only this view model's display and view flags; the model is not changed here.
        /// </summary>
        public void Clear()
        {
            IsToolbarVisible = true;
            IsErrorView = false;

            XRegisterValue = new DecimalValue() { Value = 0 };
            XRegisterDisplay = string.Empty;
        }

        private void ShowAllItems()
        {
            // After FullOpacity has become 1, later calls return at once, so the layout is
            // revealed only once.
            if (FullOpacity > double.Epsilon)
                return;

            FullOpacity = 1f;
        }
    }
}
