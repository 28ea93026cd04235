// Stand-in for the proxy class that DevExpress.Mvvm.POCO's ViewModelSource builds for a POCO view
// model: a DynamicObject wrapper that a view binds in its place.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Dynamic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Data;
using DevExpress.Mvvm;
using DevExpress.Mvvm.DataAnnotations;

namespace DevExpress.Mvvm.POCO
{
	/// <summary>
	/// What the POCO proxy of DevExpress' ViewModelSource.Create gives a page view model, for its
	/// view to bind: the page's properties; after each write or command, for every virtual
	/// property that changed, a call of On{Name}Changed(oldValue) and PropertyChanged; each
	/// [Command(Name = ...)] method as a command of that name.
	/// </summary>
	public class PocoViewModel : DynamicObject, INotifyPropertyChanged
	{
		private readonly object _viewModel;
		private readonly PropertyInfo[] _virtualProperties;
		private readonly Dictionary<string, object> _values;

		public PocoViewModel(object viewModel)
		{
			_viewModel = viewModel;
			_virtualProperties = viewModel.GetType().GetProperties().Where(p => p.CanWrite && p.GetMethod.IsVirtual && !p.GetMethod.IsFinal).ToArray();
			_values = _virtualProperties.ToDictionary(p => p.Name, p => p.GetValue(viewModel));
			// Views also write into the page's own notifying objects (P21Files.Fall), which the
			// page follows.
			foreach (var nested in _values.Values.OfType<INotifyPropertyChanged>())
				PropertyChangedEventManager.AddHandler(nested, (sender, e) => Update(), string.Empty);
		}

		/// <summary>
		/// Wraps the page that a DataTemplate shows: DataContext="{Binding Converter=...}".
		/// </summary>
		public static IValueConverter Converter { get; } = new WrapConverter();

		public event PropertyChangedEventHandler PropertyChanged;

		public override bool TryGetMember(GetMemberBinder binder, out object result)
		{
			var property = _viewModel.GetType().GetProperty(binder.Name);
			var method = _viewModel.GetType().GetMethods().FirstOrDefault(m => m.GetCustomAttribute<CommandAttribute>()?.Name == binder.Name);
			if (property != null)
				result = property.GetValue(_viewModel);
			else if (method != null)
			{
				var execute = (Action)method.CreateDelegate(typeof(Action), _viewModel);
				result = new DelegateCommand(() => { execute(); Update(); }, false);
			}
			else
				result = null;
			return property != null || method != null;
		}

		public override bool TrySetMember(SetMemberBinder binder, object value)
		{
			_viewModel.GetType().GetProperty(binder.Name).SetValue(_viewModel, value);
			Update();
			return true;
		}

		/// <summary>
		/// Until nothing more changes, since an On{Name}Changed may set further properties.
		/// </summary>
		private void Update()
		{
			bool changed;
			do
			{
				changed = false;
				foreach (var property in _virtualProperties)
				{
					var oldValue = _values[property.Name];
					var value = property.GetValue(_viewModel);
					if (Equals(oldValue, value))
						continue;
					_values[property.Name] = value;
					changed = true;
					_viewModel.GetType().GetMethod("On" + property.Name + "Changed", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
						?.Invoke(_viewModel, new[] { oldValue });
					PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(property.Name));
				}
			} while (changed);
		}

		private class WrapConverter : IValueConverter
		{
			public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => new PocoViewModel(value);

			public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
		}
	}
}
