/*
 * Base view model that raises PropertyChanged and carries a DevExpress service container, bound to
 * this instance unless one is supplied.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using DevExpress.Mvvm;

namespace Zalvero.Common.Wpf;

public class ViewModelBase : INotifyPropertyChanged, IDisposable, ISupportServices
{
    public ViewModelBase()
    {
        ServiceContainer = new ServiceContainer(this);
    }
    protected ViewModelBase(IServiceContainer? serviceContainer)
    {
        // A null argument falls back to a new container for this instance, as in the public
        // constructor.
        ServiceContainer = serviceContainer ?? new ServiceContainer(this);
    }

    public event PropertyChangedEventHandler? PropertyChanged;
    protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
    {
        PropertyChanged?.Invoke(this, e);
    }
    /// <summary>
    /// CallerMemberName lets a property setter call OnPropertyChanged() without arguments and still
    /// pass its own name.
    /// </summary>
    protected void OnPropertyChanged([CallerMemberName] string? propertyName = null)
    {
        OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
    }

    #region Services
    public IServiceContainer ServiceContainer { get; set; }

    /// <summary>
    /// True if you're currently in a design environment. False if you're running an executable, service or IIS process.
    /// </summary>
    public bool IsInDesignMode
    {
        get { return DevExpress.Mvvm.ViewModelBase.IsInDesignMode; }
    }
    public static bool IsInDesignModeStatic
    {
        get { return DevExpress.Mvvm.ViewModelBase.IsInDesignMode; }
    }
    #endregion Services

    public void Dispose()
    {
        Dispose(true);
    }
    /// <summary>
    /// Empty; subclasses override it, and Dispose() calls it with true since there is no finalizer.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        //nop
    }
}
