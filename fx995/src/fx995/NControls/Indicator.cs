/*
 * Shows a row of twelve fixed mode captions, from INV to SD, and turns each on or off by setting
 * its opacity to 1 or 0. Each caption is a GLabel in its own column of a one-row grid, and the
 * grid's star widths fix the spacing. The constructor binds twelve bindable bool properties to
 * same-named paths on the binding context. Their change callbacks set the matching CLR property,
 * which writes the label's opacity. When the binding context changes, all twelve values are copied
 * from it at once, and reading a property reads the opacity back.
 */
using System.Linq;
using NControl.Abstractions;
using NGraphics;
using Xamarin.Forms;
using fx995.ViewModels;

namespace fx995.NControls
{
	public class Indicator : NControlView
	{
		/// <summary>
		/// One label per indicator, each created in SetupLabels. Each must exist before the grid is
		/// built or any property is set, because every accessor dereferences it.
		/// </summary>
		GLabel _inv;
		GLabel _m;
		GLabel _k;
		GLabel _deg;
		GLabel _rad;
		GLabel _gra;
		GLabel _fix;
		GLabel _sci;
		GLabel _bin;
		GLabel _oct;
		GLabel _hex;
		GLabel _sd;

		/// <summary>
		/// Builds a new array on every read, in the same order as the grid columns.
		/// </summary>
		GLabel[] Labels{
			get{
				return new GLabel[]{_inv, _m, _k, _deg, _rad, _gra, _fix, _sci, _bin, _oct, _hex, _sd};
			}
		}

		/// <summary>
		/// Joins the captions without separators; with the texts from SetupLabels the result is
		/// INVMKDEGRADGRAFIXSCIBINOCTHEXSD.
		/// </summary>
		string GetLabelText(){
			return string.Join("", Labels.Select(label => label.Text));
		}

		/// <summary>
		/// Shared by every label; as a field initializer it is set before the constructor body
		/// calls CreateLabel.
		/// </summary>
		Xamarin.Forms.Color COL_TEXT = Xamarin.Forms.Color.FromHex("#1c3847");

		/// <summary>
		/// Labels are created first because CreateGridView places the fields and the property
		/// callbacks write their opacity; bindings come last. Until a binding context supplies
		/// values, each label keeps the default opacity of 1, so all twelve captions show. The
		/// false defaults of the bindable properties do not run the callbacks.
		/// </summary>
		public Indicator()
		{
			SetupLabels();
			Content = CreateGridView();

			SetBinding(IsInverseProperty, new Binding("IsInverse"));
			SetBinding(HasMemoryProperty, new Binding("HasMemory"));
			SetBinding(IsConstantCalcProperty, new Binding("IsConstantCalc"));
			SetBinding(IsDegreeProperty, new Binding("IsDegree"));
			SetBinding(IsRadianProperty, new Binding("IsRadian"));
			SetBinding(IsGradeProperty, new Binding("IsGrade"));
			SetBinding(IsFixProperty, new Binding("IsFix"));
			SetBinding(IsSciProperty, new Binding("IsSci"));
			SetBinding(IsBinaryProperty, new Binding("IsBinary"));
			SetBinding(IsOctalProperty, new Binding("IsOctal"));
			SetBinding(IsHexadecimalProperty, new Binding("IsHexadecimal"));
			SetBinding(IsSdProperty, new Binding("IsSd"));
		}

		void SetupLabels(){
			_inv = CreateLabel("INV");
			_m = CreateLabel("M");
			_k = CreateLabel("K");
			_deg = CreateLabel("DEG");
			_rad = CreateLabel("RAD");
			_gra = CreateLabel("GRA");
			_fix = CreateLabel("FIX");
			_sci = CreateLabel("SCI");
			_bin = CreateLabel("BIN");
			_oct = CreateLabel("OCT");
			_hex = CreateLabel("HEX");
			_sd = CreateLabel("SD");
		}

		/// <summary>
		/// Uses a single Auto-height row with no spacing, padding or margin. The twelve column
		/// weights add up to 22.4632, so the INV column gets 1.8732/22.4632, about 8.3% of the
		/// width, or roughly 26.7 on a grid 320 wide.
		/// </summary>
		View CreateGridView(){
			var grid = new Grid();

			grid.VerticalOptions = LayoutOptions.FillAndExpand;
			grid.HorizontalOptions = LayoutOptions.FillAndExpand;
			grid.Margin=new Thickness(0.0);
			grid.Padding=new Thickness(0.0);
			grid.RowSpacing=0.0;
			grid.ColumnSpacing=0.0;

			grid.RowDefinitions.Add(new RowDefinition(){Height=GridLength.Auto});

			grid.ColumnDefinitions.Add(new ColumnDefinition(){Width=new GridLength(1.8732, GridUnitType.Star)});
			grid.ColumnDefinitions.Add(new ColumnDefinition(){Width=new GridLength(1.1456, GridUnitType.Star)});
			grid.ColumnDefinitions.Add(new ColumnDefinition(){Width=new GridLength(1.0378, GridUnitType.Star)});
			grid.ColumnDefinitions.Add(new ColumnDefinition(){Width=new GridLength(2.2202, GridUnitType.Star)});
			grid.ColumnDefinitions.Add(new ColumnDefinition(){Width=new GridLength(2.2202, GridUnitType.Star)});
			grid.ColumnDefinitions.Add(new ColumnDefinition(){Width=new GridLength(2.3155, GridUnitType.Star)});
			grid.ColumnDefinitions.Add(new ColumnDefinition(){Width=new GridLength(1.7756, GridUnitType.Star)});
			grid.ColumnDefinitions.Add(new ColumnDefinition(){Width=new GridLength(1.8655, GridUnitType.Star)});
			grid.ColumnDefinitions.Add(new ColumnDefinition(){Width=new GridLength(1.8655, GridUnitType.Star)});
			grid.ColumnDefinitions.Add(new ColumnDefinition(){Width=new GridLength(2.2509, GridUnitType.Star)});
			grid.ColumnDefinitions.Add(new ColumnDefinition(){Width=new GridLength(2.2006, GridUnitType.Star)});
			grid.ColumnDefinitions.Add(new ColumnDefinition(){Width=new GridLength(1.6926, GridUnitType.Star)});

			// Columns are filled left to right in the same order as Labels and the column
			// definitions above. Reordering one list without the others moves captions into widths
			// set for a different caption.
			int column = 0;
			grid.Children.Add(_inv, column++, 0);
			grid.Children.Add(_m, column++, 0);
			grid.Children.Add(_k, column++, 0);
			grid.Children.Add(_deg, column++, 0);
			grid.Children.Add(_rad, column++, 0);
			grid.Children.Add(_gra, column++, 0);
			grid.Children.Add(_fix, column++, 0);
			grid.Children.Add(_sci, column++, 0);
			grid.Children.Add(_bin, column++, 0);
			grid.Children.Add(_oct, column++, 0);
			grid.Children.Add(_hex, column++, 0);
			grid.Children.Add(_sd, column++, 0);

			return grid;
		}

		/// <summary>
		/// Every label is bold, centred both ways and uses the default FontSizeRatio of 1.0, so its
		/// font height equals the label's drawn height.
		/// </summary>
		GLabel CreateLabel(string text){
			var label = new GLabel(){
				Text = text,
				Margin=new Thickness(0.0),
				TextColor=COL_TEXT,
				FontStyle = Xamarin.Forms.FontAttributes.Bold,
				HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Center,
				VerticalTextAlignment = Xamarin.Forms.TextAlignment.Center,
				FontAttr = FontAttribute.None
			};

			return label;
		}

		/// <summary>
		/// Only the INV label receives a height request, set to half of width times heightRatio:
		/// width 320 and ratio 0.1 give 16. Because the row is Auto-sized, this request can set the
		/// height the other labels share.
		/// </summary>
		public void CalcHeight(double width, double heightRatio){
			double height = width * heightRatio * 0.5;
			_inv.HeightRequest = height;
		}

		/// <summary>
		/// Each property stores nothing itself: the getter reports whether its label is visible,
		/// and the setter shows or hides it.
		/// </summary>
		public bool IsInverse
		{ 
			get { return ToBool(_inv.Opacity); }
			set { _inv.Opacity = ToOpacity(value); }
		}
		public bool HasMemory
		{ 
			get { return ToBool(_m.Opacity); }
			set { _m.Opacity = ToOpacity(value); }
		}
		public bool IsConstantCalc
		{ 
			get { return ToBool(_k.Opacity); }
			set { _k.Opacity = ToOpacity(value); }
		}
		public bool IsDegree
		{ 
			get { return ToBool(_deg.Opacity); }
			set { _deg.Opacity = ToOpacity(value); }
		}
		public bool IsRadian
		{ 
			get { return ToBool(_rad.Opacity); }
			set { _rad.Opacity = ToOpacity(value); }
		}
		public bool IsGrade
		{ 
			get { return ToBool(_gra.Opacity); }
			set { _gra.Opacity = ToOpacity(value); }
		}
		public bool IsFix
		{ 
			get { return ToBool(_fix.Opacity); }
			set { _fix.Opacity = ToOpacity(value); }
		}
		public bool IsSci
		{ 
			get { return ToBool(_sci.Opacity); }
			set { _sci.Opacity = ToOpacity(value); }
		}
		public bool IsBinary
		{ 
			get { return ToBool(_bin.Opacity); }
			set { _bin.Opacity = ToOpacity(value); }
		}
		public bool IsOctal
		{ 
			get { return ToBool(_oct.Opacity); }
			set { _oct.Opacity = ToOpacity(value); }
		}
		public bool IsHexadecimal
		{ 
			get { return ToBool(_hex.Opacity); }
			set { _hex.Opacity = ToOpacity(value); }
		}
		public bool IsSd
		{ 
			get { return ToBool(_sd.Opacity); }
			set { _sd.Opacity = ToOpacity(value); }
		}

		/// <summary>
		/// Any opacity above double.Epsilon counts as on, so 0 reads as false, and 1 or 0.5 read as
		/// true.
		/// </summary>
		bool ToBool(double opacity){
			return opacity > double.Epsilon;
		}
		/// <summary>
		/// Produces only the two opacities 1 and 0, which match what ToBool reads back.
		/// </summary>
		double ToOpacity(bool b){
			return b ? 1 : 0;
		}

			
		/// <summary>
		/// OneWay bindable properties that default to false. Each property-changed callback
		/// forwards the new value to the CLR property of the same name, and that property updates
		/// the label.
		/// </summary>
		public static readonly BindableProperty IsInverseProperty = BindableProperty.Create(
			"IsInverse", typeof(bool), typeof(Indicator), false, 
			BindingMode.OneWay, null, HandleInversePropertyChanged);
		public static readonly BindableProperty HasMemoryProperty = BindableProperty.Create(
			"HasMemory", typeof(bool), typeof(Indicator), false, 
			BindingMode.OneWay, null, HandleMemoryPropertyChanged);
		public static readonly BindableProperty IsConstantCalcProperty = BindableProperty.Create(
			"IsConstantCalc", typeof(bool), typeof(Indicator), false,
			BindingMode.OneWay, null, HandleConstantCalcPropertyChanged);
		public static readonly BindableProperty IsDegreeProperty = BindableProperty.Create(
			"IsDegree", typeof(bool), typeof(Indicator), false, 
			BindingMode.OneWay, null, HandleDegreePropertyChanged);
		public static readonly BindableProperty IsRadianProperty = BindableProperty.Create(
			"IsRadian", typeof(bool), typeof(Indicator), false, 
			BindingMode.OneWay, null, HandleRadianPropertyChanged);
		public static readonly BindableProperty IsGradeProperty = BindableProperty.Create(
			"IsGrade", typeof(bool), typeof(Indicator), false, 
			BindingMode.OneWay, null, HandleGradePropertyChanged);
		public static readonly BindableProperty IsFixProperty = BindableProperty.Create(
			"IsFix", typeof(bool), typeof(Indicator), false, 
			BindingMode.OneWay, null, HandleFixPropertyChanged);
		public static readonly BindableProperty IsSciProperty = BindableProperty.Create(
			"IsSci", typeof(bool), typeof(Indicator), false, 
			BindingMode.OneWay, null, HandleSciPropertyChanged);
		public static readonly BindableProperty IsBinaryProperty = BindableProperty.Create(
			"IsBinary", typeof(bool), typeof(Indicator), false, 
			BindingMode.OneWay, null, HandleBinaryPropertyChanged);
		public static readonly BindableProperty IsOctalProperty = BindableProperty.Create(
			"IsOctal", typeof(bool), typeof(Indicator), false, 
			BindingMode.OneWay, null, HandleOctalPropertyChanged);
		public static readonly BindableProperty IsHexadecimalProperty = BindableProperty.Create(
			"IsHexadecimal", typeof(bool), typeof(Indicator), false, 
			BindingMode.OneWay, null, HandleHexadecimalPropertyChanged);
		public static readonly BindableProperty IsSdProperty = BindableProperty.Create(
			"IsSd", typeof(bool), typeof(Indicator), false, 
			BindingMode.OneWay, null, HandleSdPropertyChanged);
		
		/// <summary>
		/// The cast of newValue assumes a bool, as the bindable property's type requires. The cast
		/// of bindable holds because the property is registered on Indicator.
		/// </summary>
		static void HandleInversePropertyChanged (BindableObject bindable, object oldValue, object newValue)
		{
			((Indicator)bindable).IsInverse = (bool)newValue;
		}
		static void HandleMemoryPropertyChanged (BindableObject bindable, object oldValue, object newValue)
		{
			((Indicator)bindable).HasMemory = (bool)newValue;
		}
		static void HandleConstantCalcPropertyChanged (BindableObject bindable, object oldValue, object newValue)
		{
			((Indicator)bindable).IsConstantCalc = (bool)newValue;
		}
		static void HandleDegreePropertyChanged (BindableObject bindable, object oldValue, object newValue)
		{
			((Indicator)bindable).IsDegree = (bool)newValue;
		}
		static void HandleRadianPropertyChanged (BindableObject bindable, object oldValue, object newValue)
		{
			((Indicator)bindable).IsRadian = (bool)newValue;
		}
		static void HandleGradePropertyChanged (BindableObject bindable, object oldValue, object newValue)
		{
			((Indicator)bindable).IsGrade = (bool)newValue;
		}
		static void HandleFixPropertyChanged (BindableObject bindable, object oldValue, object newValue)
		{
			((Indicator)bindable).IsFix = (bool)newValue;
		}
		static void HandleSciPropertyChanged (BindableObject bindable, object oldValue, object newValue)
		{
			((Indicator)bindable).IsSci = (bool)newValue;
		}
		static void HandleBinaryPropertyChanged (BindableObject bindable, object oldValue, object newValue)
		{
			((Indicator)bindable).IsBinary = (bool)newValue;
		}
		static void HandleOctalPropertyChanged (BindableObject bindable, object oldValue, object newValue)
		{
			((Indicator)bindable).IsOctal = (bool)newValue;
		}
		static void HandleHexadecimalPropertyChanged (BindableObject bindable, object oldValue, object newValue)
		{
			((Indicator)bindable).IsHexadecimal = (bool)newValue;
		}
		static void HandleSdPropertyChanged (BindableObject bindable, object oldValue, object newValue)
		{
			((Indicator)bindable).IsSd = (bool)newValue;
		}

		/// <summary>
		/// Copies all twelve flags straight from the new context, so the labels match it at once.
		/// The context must be a MainViewModel: a null context throws on the first read, and any
		/// other type throws at the cast.
		/// </summary>
		protected override void OnBindingContextChanged ()
		{
			base.OnBindingContextChanged ();

			var mvm = (MainViewModel)BindingContext;

			IsInverse = mvm.IsInverse;
			HasMemory = mvm.HasMemory;
			IsConstantCalc = mvm.IsConstantCalc;
			IsDegree = mvm.IsDegree;
			IsRadian = mvm.IsRadian;
			IsGrade = mvm.IsGrade;
			IsFix = mvm.IsFix;
			IsSci = mvm.IsSci;
			IsBinary = mvm.IsBinary;
			IsOctal = mvm.IsOctal;
			IsHexadecimal = mvm.IsHexadecimal;
			IsSd = mvm.IsSd;
		}
	}
}
