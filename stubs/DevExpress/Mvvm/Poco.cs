// Stand-in for DevExpress.Mvvm.POCO (POCOViewModelExtensions) and
// DevExpress.Mvvm.DataAnnotations.CommandAttribute. No proxy types are generated: a view model
// is a plain instance that implements ISupportServices / ISupportParentViewModel itself.
using System;

namespace DevExpress.Mvvm.POCO
{
	public static class POCOViewModelExtensions
	{
		/// <summary>The service from the view model's container (null when none is registered).</summary>
		public static T GetService<T>(this object viewModel) where T : class
		{
			return ((ISupportServices)viewModel).ServiceContainer.GetService<T>();
		}

		public static T GetParentViewModel<T>(this object viewModel) where T : class
		{
			return ((ISupportParentViewModel)viewModel).ParentViewModel as T;
		}
	}
}

namespace DevExpress.Mvvm.DataAnnotations
{
	/// <summary>Names the command that a method stands for.</summary>
	[AttributeUsage(AttributeTargets.Method)]
	public class CommandAttribute : Attribute
	{
		public string Name { get; set; }
	}
}
