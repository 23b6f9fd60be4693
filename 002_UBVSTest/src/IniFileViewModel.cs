/*
 * Backs the view of one INI file. The constructor picks the parameter type and file name, loads or
 * creates the file, and builds grid properties whose edits are written straight back to disk. A
 * failed write is caught and stored in HasWriteError and WriteFileError; after that, further
 * writes stop and the reset command is disabled. Resetting asks for confirmation, restores
 * defaults, saves, and refreshes the grid while a flag keeps the refresh from triggering more
 * writes.
 */
using MeldeRix;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using UBVS.WpfUtils;

namespace UBVSTest
{
    public class IniFileViewModel : ViewModelBase
    {
        public string FileName { get; private set; }

        private bool hasWriteError;
        public bool HasWriteError
        {
            get { return hasWriteError; }
            set
            {
                hasWriteError = value;
                OnPropertyChanged("HasWriteError");
                // The reset command's enabled state depends on this flag, so it is told to check
                // again.
                ReloadDefaultsCommand.RaiseCanExecuteChanged();
            }
        }

        private string writeFileError;
        public string WriteFileError
        {
            get { return writeFileError; }
            set
            {
                writeFileError = value;
                OnPropertyChanged("WriteFileError");
            }
        }

        private DelegateCommand reloadDefaultsCommand;

        /// <summary>
        /// Resets the ini file to hardcoded defaults and refreshes the property list in the UI
        /// </summary>
        public DelegateCommand ReloadDefaultsCommand
        {
            get
            {
                return reloadDefaultsCommand ?? (reloadDefaultsCommand = new DelegateCommand(o => ResetToDefaults(),
                    o => !HasWriteError));
            }
        }

        /// <summary>
        /// Opens the property file in the default editor
        /// </summary>
        public DelegateCommand OpenInEditorCommand
        {
            get { return new DelegateCommand(o => OpenInEditor()); }
        }

        public IEnumerable<IniFileProperty> Properties { get; private set; }

        private IniFileLoader IniFileLoader { get; set; }
        private Type Type { get; set; }
        /// <summary>
        /// True only while ResetToDefaults refreshes the grid, so the ValueChanged events this
        /// raises do not each save the file again.
        /// </summary>
        private bool internalPropertyValueUpdate;

        public IniFileViewModel(IniFileType iniFileType)
        {
            switch (iniFileType)
            {
                case IniFileType.CNCSIM:
                    Type = typeof(mwCNCSimIniParams);
                    FileName = Constants.CNCSIM_INIFILENAME;
                    break;
                case IniFileType.VERIFIER:
                    Type = typeof(VerifierEngineIniParams);
                    FileName = Constants.VERIFIER_INIFILENAME;
                    break;
                case IniFileType.UBVS:
                    Type = typeof(UbvsIniParams);
                    FileName = Constants.UBVS_INIFILENAME;
                    break;
                default:
                    // Any IniFileType value other than these three throws.
                    throw new ArgumentException();
            }

            IniFileLoader = new IniFileLoader(Type, FileName);

            // A missing file is created from the defaults. An existing file is first loaded into
            // the static properties, so the grid built below shows the file's values.
            if (!File.Exists(FileName))
            {
                IniFileLoader.Reset();
                TryWriteToFile();
            }
            else
            {
                IniFileLoader.Reload();
            }

            this.LoadProperties();
        }

        /// <summary>
        /// Opens the property file in the default editor
        /// </summary>
        private void OpenInEditor()
        {
            // FileName is relative, so the file opened is the one in the working directory.
            Process.Start(FileName);
        }

        private void LoadProperties()
        {
            Properties = IniFilePropertyFactory.GetProperties(FileName, Type);
            foreach (var prop in Properties)
            {
                prop.ValueChanged += Property_ValueChanged;
            }
        }

        private void Property_ValueChanged(object sender, EventArgs e)
        {
            // Outside a reset, each ValueChanged event rewrites the whole file through the loader.
            if (!this.internalPropertyValueUpdate)
            {
                TryWriteToFile();
            }
        }

        private void ResetToDefaults()
        {
            var result = System.Windows.MessageBox.Show("Would you like to reset \"" + FileName + "\"?", "Reset ini file",
                System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question);
            if (result == System.Windows.MessageBoxResult.Yes)
            {
                IniFileLoader.Reset();
                TryWriteToFile();
                // Refresh runs after the write with the flag set. The finally block clears the
                // flag even if Refresh throws, so later edits are saved again.
                this.internalPropertyValueUpdate = true;
                try
                {
                    IniFilePropertyFactory.Refresh(this.Properties, Type);
                }
                finally
                {
                    this.internalPropertyValueUpdate = false;
                }
            }
        }

        private void TryWriteToFile()
        {
            try
            {
                // After one failed write, later calls return here without trying, so the first
                // error message stays.
                if (HasWriteError)
                    return;

                IniFileLoader.WriteToFile();
            }
            catch (Exception ex)
            {
                WriteFileError = "Saving the .ini file failed. \n\n" + ex.GetType().Name + ": " + ex.Message;
                HasWriteError = true;
            }
        }

        public override string ToString()
        {
            return FileName;
        }
    }
}
