// Stand-in for DevExpress.Mvvm's service container (IServiceContainer, ServiceContainer,
// ServiceSearchMode, ISupportServices, ISupportParentViewModel).
using System.Collections.Generic;
using System.Linq;

namespace DevExpress.Mvvm
{
	public enum ServiceSearchMode
	{
		/// <summary>The view model's own services first, then those of its parent view models.</summary>
		PreferLocal
	}

	public interface IServiceContainer
	{
		void RegisterService(object service);
		void UnregisterService(object service);
		T GetService<T>(ServiceSearchMode searchMode = ServiceSearchMode.PreferLocal) where T : class;
	}

	public interface ISupportServices
	{
		IServiceContainer ServiceContainer { get; }
	}

	public interface ISupportParentViewModel
	{
		object ParentViewModel { get; set; }
	}

	public class ServiceContainer : IServiceContainer
	{
		private readonly object _owner;
		private readonly List<object> _services = new List<object>();

		public ServiceContainer(object owner)
		{
			_owner = owner;
		}

		public void RegisterService(object service)
		{
			_services.Remove(service);
			_services.Add(service);
		}

		public void UnregisterService(object service)
		{
			_services.Remove(service);
		}

		/// <summary>
		/// The service registered last that implements T; without one here, the parent view
		/// model's container is asked. Null when none has it.
		/// </summary>
		public T GetService<T>(ServiceSearchMode searchMode = ServiceSearchMode.PreferLocal) where T : class
		{
			var parent = ((_owner as ISupportParentViewModel)?.ParentViewModel as ISupportServices)?.ServiceContainer;
			return _services.OfType<T>().LastOrDefault() ?? parent?.GetService<T>(searchMode);
		}
	}
}
