/*
 * Keeps the PasswordBox and the HomeViewModel's Password in sync by hand, since
 * PasswordBox.Password is not a dependency property and cannot be data-bound.
 */
using Lorvenex.Instruments.Diagnostics.Pages;
using System.Windows;
using System.Windows.Controls;

namespace Lorvenex.Instruments.Diagnostics.Pages;

/// <summary>
/// Interaction logic for HomeView.xaml
/// </summary>
public partial class HomeView : UserControl
{
    public HomeView()
    {
        InitializeComponent();
        Password.PasswordChanged += OnPasswordChanged;
        this.DataContextChanged += OnDataContextChanged;
    }


    private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        if (e.NewValue is HomeViewModel homeViewModel)
        {
            // Setting Password raises PasswordChanged, which writes the same value back to the
            // view model.
            this.Password.Password = homeViewModel.Password;
        }
        else
        {
            // With no HomeViewModel, the box is cleared, and OnPasswordChanged then finds no view
            // model to update.
            this.Password.Password = string.Empty;
        }
    }


    private void OnPasswordChanged(object sender, RoutedEventArgs e)
    {
        if (this.DataContext is HomeViewModel homeViewModel)
        {
            homeViewModel.Password = this.Password.Password;
        }
    }

}
