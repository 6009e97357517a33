/*
 * Shows a Yes/No radio pair bound to a boolean or integer property of a business object. Most
 * interface members forward to a CommonDCProcessing helper created in each constructor.
 * RefreshData reads the property into the buttons through LoadRadioSelection, then refreshes the
 * helper. A click writes the value back through the shared CheckedChanged handler. The
 * loadingSelection flag, set only while LoadRadioSelection assigns Checked, keeps those
 * programmatic changes from being written back.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using GEst.UI;
using GEst.UI.Common;

namespace RadioBoolControls
{
	public partial class BoolRadioControl : UserControl, IDataControl, IAttributeRuleProvider, IDataControlProperties
	{
		/// <summary>
		/// Holds the data object, data path, read-only flags and events that most members here
		/// forward to.
		/// </summary>
		private CommonDCProcessing contrProcessing;
		/// <summary>
		/// When true, the value is written as 1 or 0 and read as Yes only when it equals 1;
		/// otherwise a bool value is expected.
		/// </summary>
		private bool storeAsInteger;
		/// <summary>
		/// True only inside LoadRadioSelection's try block, so the handler skips writing while the
		/// buttons are being set from data.
		/// </summary>
		private bool loadingSelection;

		public BoolRadioControl()
		{
			InitializeComponent();

			contrProcessing = new CommonDCProcessing(this);
		}

		/// <summary>
		/// Presets one button from the argument; no data is read here.
		/// </summary>
		public BoolRadioControl(bool buttonValue)
		{
			InitializeComponent();
			contrProcessing = new CommonDCProcessing(this);
			if (buttonValue)
			{
				YESradioButton.Checked = true;
			}
			else
			{
				NOradioButton.Checked = true;
			}
		}

		[DefaultValue(false)]
		public bool StoreAsInteger
		{
			get { return storeAsInteger; }
			set { storeAsInteger = value; }
		}

		public event CancelEventHandler ApplyingChanges
		{
			add { contrProcessing.ApplyingChanges += value; }
			remove { contrProcessing.ApplyingChanges -= value; }
		}

		public event EventHandler OnEdited
		{
			add { contrProcessing.OnEdited += value; }
			remove { contrProcessing.OnEdited -= value; }
		}

		public void Connect(IDataControl control)
		{
			contrProcessing.Connect(control);
		}

		public ValidateErrorObjectKey[] GetConnectedObjects(ObjectList objects)
		{
			return null;
		}

		public bool NeedMoreData()
		{
			// ParentControl must be set before this is called, or the call throws a
			// NullReferenceException.
			return ParentControl.NeedMoreData();
		}

		public void RefreshData()
		{
			// The buttons are loaded from the data object before the helper refreshes.
			LoadRadioSelection();
			contrProcessing.RefreshData();
		}

		public void SetDataPath(ParameterFactory.AccessList path)
		{
			contrProcessing.SetDataPath(path);
		}

		public void SetDataPath(AccessLevel level)
		{
			contrProcessing.SetDataPath(new ParameterFactory.AccessList(level));
		}

		public bool HasUnsavedChanges()
		{
			return false;
		}

		public BusinessObject DataObject
		{
			get { return contrProcessing.DataObject; }
			set { contrProcessing.DataObject = value; }
		}

		public ParameterFactory.AccessList DataPath
		{
			get { return contrProcessing.DataPath; }
		}

		public bool ForceEditable
		{
			get { return contrProcessing.ForceEditable; }
			set { contrProcessing.ForceEditable = value; }
		}

		public bool ForceReadOnly
		{
			get { return contrProcessing.ForceReadOnly; }
			set { contrProcessing.ForceReadOnly = value; }
		}

		public IDataControl ParentControl
		{
			get { return contrProcessing.ParentControl; }
			set { contrProcessing.ParentControl = value; }
		}

		public ObjectTypeKey ObjectDescription
		{
			get { return contrProcessing.ObjectDescription; }
		}

		public ActAttributeRule GetAttributeRule(AttributeRuleContext context)
		{
			ActAttributeRule rule = new ActAttributeRule();
			// Only a null context gets this control's data path; any other context gets an empty
			// rule.
			if (context == null)
			{
				rule.DataPath = DataPath;
			}
			return rule;
		}

		public void InitControls(ObjectTypeKey objectType)
		{
			contrProcessing.InitControls(objectType);
		}

		protected void LoadRadioSelection()
		{
			ES_DataAccessUtil.FillControlRecursive(contrProcessing.DataObject, this);
			
			// With no data object, both buttons are cleared and disabled, and the rest is skipped.
			if (DataObject == null)
			{
				YESradioButton.Checked = false;
				YESradioButton.Enabled = false;
				NOradioButton.Checked = false;
				NOradioButton.Enabled = false;
				return; 
			} 
			
			YESradioButton.Enabled = true;
			NOradioButton.Enabled = true;

			// Keeps Enabled opposite to ForceReadOnly, e.g. ForceReadOnly true with Enabled true
			// sets Enabled to false.
			if (Enabled == ForceReadOnly)
			{
				Enabled = !ForceReadOnly;
			}

			object m = contrProcessing.DataObject.GetPropValue(this.DataPath);
			loadingSelection = true;
			try
			{
				if (StoreAsInteger == true)
				{
					// Example: a stored 1 selects Yes; 0, 2 or null selects No, since
					// Convert.ToInt32(null) returns 0.
					if (Convert.ToInt32(m) == 1)
					{
						YESradioButton.Checked = true;
					}
					else
						NOradioButton.Checked = true;
				}
				else if (m is bool)
				{
					if ((bool)m)
					{
						YESradioButton.Checked = true;
					}
					else
					{
						NOradioButton.Checked = true;
					}
				}
				else
				{
					// A value that is not a bool, such as null, clears both buttons when
					// StoreAsInteger is false.
					YESradioButton.Checked = false;
					NOradioButton.Checked = false;
				}
			}
			finally
			{
				loadingSelection = false;
			}
		}
        
        /// <summary>
        /// Both buttons share this handler, and one click raises CheckedChanged on each of them, so
        /// the same value is written twice. Setting Checked in LoadRadioSelection also runs this
        /// handler, which then skips writing.
        /// </summary>
        private void radioButton_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (DataObject != null && !loadingSelection)
                {
                    // Reads Yes's state, so whichever button fired, the value is true only when
                    // Yes is selected.
                    object value = (object)YESradioButton.Checked;
                    if (StoreAsInteger == true)
                        value = (object)(YESradioButton.Checked ? 1 : 0);
                    // The helper begins the edit before the property is set, then creates the data
                    // object and refreshes.
                    contrProcessing.BeginEdit();
                    contrProcessing.DataObject.SetPropValue(contrProcessing.DataPath, value);
                    contrProcessing.CreateDataObject();
                    // This is the helper's RefreshData, not this control's, so the buttons are not
                    // reloaded here.
                    contrProcessing.RefreshData();
                }
            }
            catch(Exception ex)
            {
                // Errors are shown to the user instead of escaping the event handler.
                ExceptionManager.ShowException(ex);
            }
        }
	}
}
