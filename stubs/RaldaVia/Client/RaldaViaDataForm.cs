// Stand-in for the framework's data form (RaldaVia.Client.RaldaViaDataForm): a panel showing one data
// object through the data-bound controls that CustomInitControls connects to the object's fields.
using System.Collections.Generic;
using System.Windows.Forms;
using GEst.UI;
using GEst.UI.Common;

namespace RaldaVia.Client
{
    public partial class RaldaViaDataForm : UserControl, IForm
    {
        protected ErrorProvider errorProvider = new ErrorProvider();
        protected ErrorProvider presetProvider = new ErrorProvider();

        readonly List<IDbcControl> connected = new List<IDbcControl>();
        object data;
        bool initialized;

        public FetchMode FetchMode { get; set; }

        /// <summary>Shows the object with every control read-only.</summary>
        public bool ForceReadOnly { get; set; }

        public bool IsDirty { get; private set; }

        public object SchemaComponent { get; set; }

        /// <summary>The shown object; setting it connects the controls (once) and fills them.</summary>
        public object Data
        {
            get { return data; }
            set
            {
                data = value;
                if (!initialized)
                {
                    initialized = true;
                    CustomInitControls();
                }
                RefreshData();
            }
        }

        /// <summary>The object the controls' paths start from.</summary>
        public object DataObjectAtPath
        {
            get { return data; }
        }

        public IList<IDbcControl> ConnectedControls
        {
            get { return connected; }
        }

        protected virtual void CustomInitControls()
        {
        }

        protected void Connect(IDbcControl control)
        {
            connected.Add(control);
            control.Changed += delegate { SetDirty(); };
        }

        public void SetDirty()
        {
            IsDirty = true;
        }

        public void RefreshData()
        {
            foreach (IDbcControl control in connected)
            {
                control.Bind(DataObjectAtPath);
                if (ForceReadOnly)
                    control.SetReadOnly();
            }
        }
    }
}
