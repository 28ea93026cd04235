// Stand-in for DevExpress.Mvvm.UI.Interactivity (Interaction.Behaviors, Behavior, TargetTypeAttribute).
using System;
using System.Collections.ObjectModel;
using System.Windows;

namespace DevExpress.Mvvm.UI.Interactivity
{
	/// <summary>Names the kind of element a behavior is meant for.</summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class TargetTypeAttribute : Attribute
	{
		public TargetTypeAttribute(Type targetType)
		{
			TargetType = targetType;
		}

		public Type TargetType { get; }
	}

	public abstract class Behavior : DependencyObject
	{
		public FrameworkElement AssociatedObject { get; private set; }

		internal void Attach(FrameworkElement element)
		{
			AssociatedObject = element;
			OnAttached();
		}

		protected abstract void OnAttached();
	}

	/// <summary>The behaviors of one element; each one added is attached to it.</summary>
	public class BehaviorCollection : Collection<Behavior>
	{
		private readonly FrameworkElement _owner;

		internal BehaviorCollection(FrameworkElement owner)
		{
			_owner = owner;
		}

		protected override void InsertItem(int index, Behavior item)
		{
			base.InsertItem(index, item);
			item.Attach(_owner);
		}
	}

	/// <summary>
	/// XAML: &lt;dxmvvm:Interaction.Behaviors&gt; on an element, holding services such as
	/// MessageBoxService.
	/// </summary>
	public static class Interaction
	{
		private static readonly DependencyProperty ShadowBehaviorsProperty =
			DependencyProperty.RegisterAttached("ShadowBehaviors", typeof(BehaviorCollection), typeof(Interaction));

		public static BehaviorCollection GetBehaviors(FrameworkElement element)
		{
			var behaviors = (BehaviorCollection)element.GetValue(ShadowBehaviorsProperty);
			if (behaviors == null)
			{
				behaviors = new BehaviorCollection(element);
				element.SetValue(ShadowBehaviorsProperty, behaviors);
			}
			return behaviors;
		}
	}
}
