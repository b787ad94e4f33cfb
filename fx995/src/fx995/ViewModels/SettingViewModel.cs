/*
 * Backs the settings page, where each property mirrors a SettingModel field. A setter that sees a
 * changed value notifies the view, writes the value to SettingModel and stores it. Restore loads
 * the saved settings and copies them in through those setters, so RedrawPeriodCallback must be
 * assigned first if restoring the decimal mark should trigger a redraw.
 */
using fx995.Common;
using fx995.Models;
using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace fx995.ViewModels
{
    public class SettingViewModel : AbstractViewModel
    {
        /// <summary>
        /// Invoked when the decimal mark setting changes; may be left null.
        /// </summary>
        public Action RedrawPeriodCallback { get; set; }

        private bool _isVibrate;
        public bool IsVibrate
        {
            get { return _isVibrate; }
            set
            {
                // An equal value returns early, so setting the same value again neither notifies
                // nor stores it.
                if (_isVibrate != value)
                {
                    _isVibrate = value;
                    RaisePropertyChanged("IsVibrate");
                    SettingModel.IsVibrate = IsVibrate;
                    SettingModel.StoreIsVibrate();
                }
            }
        }

        private bool _isScaleEffect;
        public bool IsScaleEffect
        {
            get { return _isScaleEffect; }
            set
            {
                if (_isScaleEffect != value)
                {
                    _isScaleEffect = value;
                    RaisePropertyChanged("IsScaleEffect");
                    SettingModel.IsScaleEffect = IsScaleEffect;
                    SettingModel.StoreIsScaleEffect();
                }
            }
        }

        private bool _isDecimalMarkPeriod;
        public bool IsDecimalMarkPeriod
        {
            get { return _isDecimalMarkPeriod; }
            set
            {
                if (_isDecimalMarkPeriod != value)
                {
                    _isDecimalMarkPeriod = value;
                    RaisePropertyChanged("IsDecimalMarkPeriod");
                    SettingModel.IsDecimalMarkPeriod = IsDecimalMarkPeriod;
                    SettingModel.StoreIsDecimalMarkPeriod();

                    // Lets the number panel redraw its decimal mark straight away; skipped when no
                    // callback is set.
                    if (RedrawPeriodCallback != null)
                        RedrawPeriodCallback();
                }
            }
        }

        private bool _isSoundEffect;
        public bool IsSoundEffect
        {
            get { return _isSoundEffect; }
            set
            {
                if (_isSoundEffect != value)
                {
                    _isSoundEffect = value;
                    RaisePropertyChanged("IsSoundEffect");
                    SettingModel.IsSoundEffect = IsSoundEffect;
                    SettingModel.StoreIsSoundEffect();
                }
            }
        }

        private int _soundVolume;
        public int SoundVolume
        {
            get { return _soundVolume; }
            set
            {
                if (_soundVolume != value)
                {
                    _soundVolume = value;
                    RaisePropertyChanged("SoundVolume");
                    SettingModel.SoundVolume = SoundVolume;
                    SettingModel.StoreSoundVolume();
                }
            }
        }

        public ICommand SoundTestCommand
        {
            get
            {
                // A new command object is returned on each read.
                return new DelegateCommand(SoundTest);
            }
        }

        void SoundTest(object param)
        {
            // Plays at the current volume without checking IsSoundEffect.
            DependencyService.Get<ISound>().Play(SoundVolume);
        }

        public SettingViewModel()
        {
        }

        /// <summary>
        /// Fields start at false and 0, so any restored value that differs from those goes through
        /// its setter, which notifies the view and stores the same value back; a value equal to the
        /// default changes nothing.
        /// </summary>
        public void Restore()
        {
            SettingModel.Restore();

            IsVibrate = SettingModel.IsVibrate;
            IsScaleEffect = SettingModel.IsScaleEffect;
            IsDecimalMarkPeriod = SettingModel.IsDecimalMarkPeriod;
            IsSoundEffect = SettingModel.IsSoundEffect;
            SoundVolume = SettingModel.SoundVolume;
        }
    }
}
