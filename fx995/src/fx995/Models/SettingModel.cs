/*
 * Keeps app settings in static fields and mirrors them to Xamarin.Forms
 * Application.Current.Properties: Restore reads every key when the class is first used, and each
 * Store method writes one field back. Keys and defaults live only in this class, so a new setting
 * needs a key, a field, a Restore line and a Store method.
 */
using Xamarin.Forms;

namespace fx995.Models
{
	public static class SettingModel
	{
		static readonly string KEY_IS_VIBRATE = "isVibrate";
		static readonly string KEY_IS_SCALE_EFFECT = "isScaleEffect";
		static readonly string KEY_IS_DECIMAL_MARK_PERIOD = "isDecimalMarkPeriod";
		static readonly string KEY_IS_SOUND_EFFECT = "isSoundEffect";
		static readonly string KEY_IS_FIRST_LAUNCH = "isFirstLaunch";
		static readonly string KEY_SOUND_VOLUME = "soundVolume";

		/// <summary>
		/// Restore in the static constructor overwrites these values with the stored value or the
		/// GetKeyValue default, and those defaults equal these initializers.
		/// </summary>
		public static bool IsVibrate = true;
		public static bool IsScaleEffect = true;
		public static bool IsDecimalMarkPeriod = true;
		public static bool IsSoundEffect = false;
		public static bool IsFirstLaunch = true;
		public static int SoundVolume = 20;

		/// <summary>
		/// Runs before the class is first used, so Application.Current must already exist by then
		/// or the Properties access fails.
		/// </summary>
		static SettingModel()
		{
			Restore();
		}

		public static void Restore()
		{
			IsVibrate = GetKeyValue(KEY_IS_VIBRATE);
			IsScaleEffect = GetKeyValue(KEY_IS_SCALE_EFFECT);
			IsDecimalMarkPeriod = GetKeyValue(KEY_IS_DECIMAL_MARK_PERIOD);
			IsSoundEffect = GetKeyValue(KEY_IS_SOUND_EFFECT, false);
			IsFirstLaunch = GetKeyValue(KEY_IS_FIRST_LAUNCH);
			SoundVolume = GetKeyValue(KEY_SOUND_VOLUME, 20);
		}

		static bool GetKeyValue(string key, bool defaultValue = true)
		{
			if (Application.Current.Properties.ContainsKey(key))
			{
				var value = Application.Current.Properties[key];
				// A key that holds another type, such as an int stored under a bool key, falls
				// back to the default rather than throwing.
				if (value is bool)
				{
					return (bool)value;
				}
			}

			return defaultValue;
		}

		static int GetKeyValue(string key, int defaultValue)
		{
			if (Application.Current.Properties.ContainsKey(key))
			{
				var value = Application.Current.Properties[key];
				if (value is int)
				{
					return (int)value;
				}
			}

			return defaultValue;
		}

		public static void StoreIsVibrate()
		{
			Application.Current.Properties[KEY_IS_VIBRATE] = IsVibrate;
		}

		public static void StoreIsScaleEffect()
		{
			Application.Current.Properties[KEY_IS_SCALE_EFFECT] = IsScaleEffect;
		}

		public static void StoreIsDecimalMarkPeriod()
		{
			Application.Current.Properties[KEY_IS_DECIMAL_MARK_PERIOD] = IsDecimalMarkPeriod;
		}

		public static void StoreIsSoundEffect()
		{
			Application.Current.Properties[KEY_IS_SOUND_EFFECT] = IsSoundEffect;
		}

		public static void StoreSoundVolume()
		{
			Application.Current.Properties[KEY_SOUND_VOLUME] = SoundVolume;
		}

		public static void StoreIsFirstLaunch()
		{
			Application.Current.Properties[KEY_IS_FIRST_LAUNCH] = IsFirstLaunch;
		}
	}
}
