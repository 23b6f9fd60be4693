/*
 * Creates the view model from the startup arguments, makes it the data context, and links the
 * window's Closing and Loaded events and the model's close request to each other.
 */
using System;
using System.Windows;

namespace UBVSTest
{
    public partial class MainWindow : Window
    {
        private readonly MainWindowViewModel viewModel;

        public MainWindow() : this(new StartupArgsModel(Environment.GetCommandLineArgs()))
        {
        }

        public MainWindow(StartupArgsModel startupArgsModel)
        {
            InitializeComponent();
            DataContext = viewModel = new MainWindowViewModel(startupArgsModel);
            Closing += (s, e) => viewModel.Dispose();
            Loaded += (s, e) => viewModel.Loaded();
            // Close is queued on the dispatcher instead of being called inside the event handler.
            viewModel.CloseFired += (s, e) => Dispatcher.BeginInvoke((Action)(() => Close()));
        }
    }
}
