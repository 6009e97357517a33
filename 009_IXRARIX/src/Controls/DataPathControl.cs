/*
 * A WinForms user control that shows and edits one value of a bound business object, stored as a
 * JSON-serialized QueryCollection at the control's data path. Most of the data-control plumbing
 * (data object, path, read-only flags, edit events, links to other controls) is forwarded to a
 * CommonDCProcessing instance built in the constructor. The add button opens a FilterEditorForm
 * seeded with the stored filter and writes the dialog's result back, and the delete button clears
 * the value. Both buttons run the same sequence on the shared processor: BeginEdit, change the
 * value, MarkEdited, then ApplyChanges. The read-only text box shows the collection's value for
 * the object type held in ObjectKey.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using RaldaVia;
using RaldaVia.Common.Collections;
using RaldaVia.Common.Exceptions;
using RaldaVia.Entities.Metadata.Descriptions;

namespace Controls
{
	internal partial class DataPathControl : System.Windows.Forms.UserControl, GEst.UI.Common.IDataControl, IActAttributeRuleSource, GEst.UI.Common.IDataControlProperties
	{
		/// <summary>
		/// Holds the data-binding state that the properties and events below delegate to, so it
		/// must exist before any of them is used.
		/// </summary>
		private GEst.UI.CommonDCProcessing dataControlProcessing;
		private System.Windows.Forms.TextBox valueTextBox;
		private System.Windows.Forms.Button addButton;
		private System.Windows.Forms.Button deleteButton;
		/// <summary>
		/// Id and key of the same object type, which the ObjectId and ObjectKey setters keep in
		/// step.
		/// </summary>
		private int objectIdValue;
		private string objectKeyValue;
		private bool isEnabledValue;

		public int ObjectId
		{
			get
			{
				return this.objectIdValue;
			}
			set
			{
				// Zero is ignored, so setting ObjectId to 0 leaves both the id and the key
				// unchanged.
				if (value == 0)
				{
					return;
				}
				ObjectTypeKey objectType = ObjectTypeKey.FromId(value);
				this.objectKeyValue = objectType.Key;
				this.objectIdValue = value;
			}
		}
		
		public string ObjectKey
		{
			get
			{
				return this.objectKeyValue;
			}
			set
			{
				// Resolves the id from the key, so setting ObjectKey also updates ObjectId.
				ObjectTypeKey objectType = ObjectTypeKey.FromKey(value);
				this.objectIdValue = objectType.Id;
				this.objectKeyValue = value;
			}
		}
		
		public bool IsEnabled
		{
			get
			{
				return this.isEnabledValue;
			}
			set
			{
				this.isEnabledValue = value;
			}
		}
		
		public DataPathControl()
		{
			this.isEnabledValue = true;
			this.InitializeComponent();
			// The processor is created after InitializeComponent, so the child controls already
			// exist when it receives this control.
			this.dataControlProcessing = new GEst.UI.CommonDCProcessing(this);
		}
		
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(Controls.DataPathControl));
			this.valueTextBox = new System.Windows.Forms.TextBox();
			this.addButton = new System.Windows.Forms.Button();
			this.deleteButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.valueTextBox.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right));
			this.valueTextBox.Location = new System.Drawing.Point(3, 3);
			this.valueTextBox.Name = "ValuetextBox";
			this.valueTextBox.ReadOnly = true;
			this.valueTextBox.Size = new System.Drawing.Size(258, 20);
			this.valueTextBox.TabIndex = 0;
			this.valueTextBox.TabStop = false;
			this.addButton.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.addButton.Image = ((System.Drawing.Image)(componentResourceManager.GetObject("addButton.Image")));
			this.addButton.Location = new System.Drawing.Point(265, 2);
			this.addButton.Name = "addButton";
			this.addButton.Size = new System.Drawing.Size(22, 22);
			this.addButton.TabIndex = 33;
			this.addButton.Text = "";
			this.addButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.addButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.addButton.UseVisualStyleBackColor = true;
			this.addButton.Click += new System.EventHandler(this.AddButtonClick);
			this.deleteButton.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.deleteButton.Image = ((System.Drawing.Image)(componentResourceManager.GetObject("dellButton.Image")));
			this.deleteButton.Location = new System.Drawing.Point(290, 2);
			this.deleteButton.Name = "dellButton";
			this.deleteButton.Size = new System.Drawing.Size(22, 22);
			this.deleteButton.TabIndex = 34;
			this.deleteButton.Text = "";
			this.deleteButton.UseVisualStyleBackColor = true;
			this.deleteButton.Click += new System.EventHandler(this.DeleteButtonClick);
			this.Controls.Add(this.addButton);
			this.Controls.Add(this.deleteButton);
			this.Controls.Add(this.valueTextBox);
			this.Size = new System.Drawing.Size(155, 27);
			this.Name = "DbcSelectPath";
			this.MinimumSize = new System.Drawing.Size(318, 27);
			this.Enabled = false;
			this.ResumeLayout();
		}
		
		public event System.ComponentModel.CancelEventHandler ApplyingChanges
		{
			add
			{
				this.dataControlProcessing.ApplyingChanges += value;
			}
			remove
			{
				this.dataControlProcessing.ApplyingChanges -= value;
			}
		}
		
		public event System.EventHandler OnEdited
		{
			add
			{
				this.dataControlProcessing.OnEdited += value;
			}
			remove
			{
				this.dataControlProcessing.OnEdited -= value;
			}
		}
		
		public void Connect(GEst.UI.Common.IDataControl control)
		{
			this.dataControlProcessing.Connect(control);
		}
		
		public GEst.UI.Common.ValidateErrorObjectKey[] GetConnectedObjects(ObjectList objectList)
		{
			return null;
		}
		
		public bool NeedMoreData()
		{
			// More data is requested only while the control is visible.
			return this.Visible;
		}
		
		public void RefreshData()
		{
			this.Refresh();
			this.dataControlProcessing.RefreshData();
		}
		
		public void SetDataPath(ParameterFactory.AccessList dataPath)
		{
			this.dataControlProcessing.SetDataPath(dataPath);
		}
		
		public void SetDataPath(AccessLevel dataPath)
		{
			// Wraps the single access level in an AccessList, so both overloads end in the same
			// processor call.
			this.dataControlProcessing.SetDataPath(new ParameterFactory.AccessList(dataPath));
		}
		
		public bool SupportsMultipleValues()
		{
			return false;
		}
		
		[System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden), System.ComponentModel.Browsable(false)]
		
		public BusinessObject DataObject
		{
			get
			{
				return this.dataControlProcessing.DataObject;
			}
			set
			{
				this.dataControlProcessing.DataObject = value;
			}
		}
		
		[System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden), System.ComponentModel.Browsable(false)]
		
		public ParameterFactory.AccessList DataPath
		{
			get
			{
				return this.dataControlProcessing.DataPath;
			}
		}
		
		[System.ComponentModel.DefaultValue(false)]
		public bool ForceEditable
		{
			get
			{
				return this.dataControlProcessing.ForceEditable;
			}
			set
			{
				this.dataControlProcessing.ForceEditable = value;
			}
		}
		
		[System.ComponentModel.DefaultValue(false)]
		public bool ForceReadOnly
		{
			get
			{
				return this.dataControlProcessing.ForceReadOnly;
			}
			set
			{
				this.dataControlProcessing.ForceReadOnly = value;
			}
		}
		
		[System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden), System.ComponentModel.Browsable(false)]
		
		public GEst.UI.Common.IDataControl ParentControl
		{
			get
			{
				return this.dataControlProcessing.ParentControl;
			}
			set
			{
				this.dataControlProcessing.ParentControl = value;
			}
		}
		
		public ObjectTypeKey ObjectDescription
		{
			get
			{
				return this.dataControlProcessing.ObjectDescription;
			}
		}
		
		public ActAttributeRule GetActAttributeRule(ActAttribute attribute)
		{
			// Only a null attribute gets the control's data path, and any other attribute gets a
			// rule with its defaults.
			ActAttributeRule rule = new ActAttributeRule();
			if (attribute == null)
			{
				rule.DataPath = this.DataPath;
			}
			return rule;
		}
		
		protected void RefreshValueText()
		{
			if (this.DataObject == null)
			{
				this.valueTextBox.Text = string.Empty;
				return;
			}
			// After these steps ForceReadOnly equals !IsEnabled: with IsEnabled false it stays
			// true, and with IsEnabled true it is reset to false.
			this.ForceReadOnly = true;
			if (this.ForceReadOnly != !this.IsEnabled)
			{
				this.ForceReadOnly = !this.IsEnabled;
			}
			// With no property at the path the text box keeps its text, and an empty stored value
			// clears it.
			if (this.DataObject.GetProperty(this.DataPath) != null)
			{
				string text = this.DataObject.GetValue(this.DataPath);
				if (string.IsNullOrEmpty(text))
				{
					this.valueTextBox.Text = string.Empty;
					return;
				}
				// The stored string is JSON for a QueryCollection, and the text shown is that
				// collection's value for the type in ObjectKey.
				QueryCollection queryCollection = (QueryCollection)JSONTransformer.DeserializeObject(text);
				this.valueTextBox.Text = queryCollection.GetValue(ObjectTypeKey.FromKey(this.objectKeyValue));
			}
		}
		
		private void AddButtonClick(object sender, System.EventArgs e)
		{
			try
			{
				if (this.DataObject != null)
				{
					// The current JSON seeds the editor, so the user edits the existing filter
					// instead of starting empty.
					string text = this.DataObject.GetValue(this.DataPath);
					GEst.UI.FilterEditor.FilterEditorForm filterEditorForm = new GEst.UI.FilterEditor.FilterEditorForm();
					try
					{
						filterEditorForm.DefaultPath = this.ObjectDescription;
						filterEditorForm.Context = this.ContextId;
						if (!string.IsNullOrEmpty(text))
						{
							filterEditorForm.Filter = (QueryCollection)JSONTransformer.DeserializeObject(text);
						}
						// A null dialog result skips the whole edit sequence and leaves the stored
						// value untouched.
						object result = GuiSupport.ShowDialog(filterEditorForm, true);
						if (result != null)
						{
							// BeginEdit, the value change, MarkEdited and ApplyChanges run in this
							// order through the processor, whose ApplyingChanges event this
							// control exposes.
							this.dataControlProcessing.BeginEdit();
							QueryCollection queryCollection = result as QueryCollection;
							if (queryCollection != null)
							{
								this.valueTextBox.Text = queryCollection.GetValue(ObjectTypeKey.FromKey(this.objectKeyValue));
								this.DataObject.SetValue(this.DataPath, JSONTransformer.SerializeObject(queryCollection));
							}
							else
							{
								// A non-null result that is not a QueryCollection clears the
								// stored value, while the text box keeps its previous text.
								this.DataObject.SetValue(this.DataPath, null);
							}
							this.dataControlProcessing.MarkEdited();
							this.dataControlProcessing.ApplyChanges();
						}
					}
					finally
					{
						// The form is disposed whether or not the dialog or the write-back throws.
						if (filterEditorForm != null)
						{
							((IDisposable)filterEditorForm).Dispose();
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Errors from the dialog or from storing the value go to HandlingProcessing
				// instead of escaping the click handler.
				HandlingProcessing.SetError(ex);
			}
		}
		
		private void DeleteButtonClick(object sender, System.EventArgs e)
		{
			try
			{
				this.DataObject.GetProperty(this.DataPath);
				if (this.DataObject != null && this.DataObject.GetProperty(this.DataPath) != null)
				{
					// Uses the same edit sequence as the add button, with null as the new value
					// and the text box cleared to match.
					this.dataControlProcessing.BeginEdit();
					this.DataObject.SetValue(this.DataPath, null);
					this.valueTextBox.Text = string.Empty;
					this.dataControlProcessing.MarkEdited();
					this.dataControlProcessing.ApplyChanges();
				}
			}
			catch (Exception ex)
			{
				HandlingProcessing.SetError(ex);
			}
		}
		
		public void InitControls(ObjectTypeKey objectType)
		{
			this.dataControlProcessing.InitControls(objectType);
		}
	}
}
