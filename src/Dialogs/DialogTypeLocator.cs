/*
 * Locates a dialog view type by rewriting the view model's full type name and looking it up in the
 * view model's own assembly, caching each result.
 */
using MvvmDialogs.DialogTypeLocators;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace RenlaRix.WPF.Dialogs;

public class DialogTypeLocator : IDialogTypeLocator
{
    private Dictionary<Type, Type> dialogTypeCache = new Dictionary<Type, Type>();

    public Type Locate(INotifyPropertyChanged viewModel)
    {
        var viewModelType = viewModel.GetType();
        if (dialogTypeCache.TryGetValue(viewModelType, out var dialogType)) return dialogType;

        var viewModelFullName = viewModelType.FullName;
        if (viewModelFullName == null)
        {
            throw new InvalidOperationException($"Type [{viewModelType}] is not valid type for dialog.");
        }

        // The first "Models" loses "Model", so "Dialogs.ViewModels.MessageDialogViewModel" becomes
        // "Dialogs.Views.MessageDialogViewModel", and cutting at the next "Model" yields
        // "Dialogs.Views.MessageDialogView". A name without "Models" makes Remove throw.
        var modelIndex = viewModelFullName.IndexOf("Models", StringComparison.Ordinal);
        var viewFullName = viewModelFullName.Remove(modelIndex, "Model".Length);
        var lastModelIndex = viewFullName.IndexOf("Model", StringComparison.Ordinal);
        viewFullName = viewFullName.Substring(0, lastModelIndex);

        dialogType = viewModelType.Assembly.GetType(viewFullName);
        if (dialogType == null)
        {
            throw new InvalidOperationException($"Dialog view of type {viewFullName} not found.");
        }

        // Later calls for the same view model type return this cached type.
        dialogTypeCache.Add(viewModelType, dialogType);

        return dialogType;
    }
}
