namespace ZENDATRA.Client
{
    /// <summary>
    /// Форма: История интеграционных очередей.
    /// </summary>
    public class IntegrationQueueHistoryForm : ZENDATRADataForm
    {      		
		#region Свойства

        /// <summary>
        /// Редактируемая история интеграционной очереди.
        /// </summary>
		private ZENDATRA.Entities.INTEGRATION_QUEUE_HISTORY IntegrationQueueHistory 
		{
            get { return (ZENDATRA.Entities.INTEGRATION_QUEUE_HISTORY)DataObjectAtPath; }
        }

		#endregion Свойства
	
		#region Методы

        /// <summary>
        /// Пользовательская инициализация формы.
        /// </summary>
        protected override void CustomInitControls()
        {
			#region Пути для контролов
			
			//установить путь к данным для контрола IntegrationQueueIDDbcTextBox - Идентификатор интеграционной очереди
			this.IntegrationQueueIDDbcTextBox.SetDataPath(ZENDATRA.Entities.INTEGRATION_QUEUE_HISTORY.siaIntegrationQueueID);
			this.Connect(IntegrationQueueIDDbcTextBox);
			
			//установить путь к данным для контрола InputDbcTextBox - Входящие
			this.InputDbcTextBox.SetDataPath(ZENDATRA.Entities.INTEGRATION_QUEUE_HISTORY.siaInput);
			this.Connect(InputDbcTextBox);
			
			//установить путь к данным для контрола OutputDbcTextBox - Исходящие
			this.OutputDbcTextBox.SetDataPath(ZENDATRA.Entities.INTEGRATION_QUEUE_HISTORY.siaOutput);
			this.Connect(OutputDbcTextBox);
			
			//установить путь к данным для контрола TimeOutZENDATRANumBox - Время ожидания между запросами к очереди
			this.TimeOutZENDATRANumBox.SetDataPath(ZENDATRA.Entities.INTEGRATION_QUEUE_HISTORY.siaTimeOut);
			this.Connect(TimeOutZENDATRANumBox);
			
			//установить путь к данным для контрола NameDbcTextBox - Название очереди
			this.NameDbcTextBox.SetDataPath(ZENDATRA.Entities.INTEGRATION_QUEUE_HISTORY.siaName);
			this.Connect(NameDbcTextBox);
			
			//установить путь к данным для контрола ThreadCountZENDATRANumBox - Количество запускаемых потоков
			this.ThreadCountZENDATRANumBox.SetDataPath(ZENDATRA.Entities.INTEGRATION_QUEUE_HISTORY.siaThreadCount);
			this.Connect(ThreadCountZENDATRANumBox);
			
			//установить путь к данным для контрола EntityTypeRaldaViaLinkBox - Тип объекта
			this.EntityTypeRaldaViaLinkBox.SetDataPath(ZENDATRA.Entities.INTEGRATION_QUEUE_HISTORY.sipEntityType);
			this.Connect(EntityTypeRaldaViaLinkBox);
			
			//установить путь к данным для контрола ChangeTypeDbcComboBoxTbl - Тип изменений
			this.ChangeTypeDbcComboBoxTbl.SetDataPath(ZENDATRA.Entities.INTEGRATION_QUEUE_HISTORY.sipChangeType);
			this.Connect(ChangeTypeDbcComboBoxTbl);
			
			//установить путь к данным для контрола ChangesetRaldaViaLinkBox - Пакет изменений
			this.ChangesetRaldaViaLinkBox.SetDataPath(ZENDATRA.Entities.INTEGRATION_QUEUE_HISTORY.sipChangeset);
			this.Connect(ChangesetRaldaViaLinkBox);
			
			#endregion Пути для контролов
    	}  	
		#endregion Методы
		private System.ComponentModel.IContainer components = null;


        /// <summary>
        /// Конструктор формы.
        /// </summary>
        public IntegrationQueueHistoryForm()
        {
            InitializeComponent();
        }
        
        /// <summary>
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">Значение равно истине, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
        }

		#region Инициализация формы

		/// <summary>
        /// Обязательный метод для поддержки конструктора - не изменяйте 
        /// содержимое данного метода при помощи редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
			System.Windows.Forms.Label IntegrationQueueIDLabel_22268;
			System.Windows.Forms.Label InputLabel_56488;
			System.Windows.Forms.Label OutputLabel_42114;
			System.Windows.Forms.Label TimeOutLabel_41813;
			System.Windows.Forms.Label NameLabel_32405;
			System.Windows.Forms.Label ThreadCountLabel_55240;
			System.Windows.Forms.Label EntityTypeLabel_54576;
			System.Windows.Forms.Label ChangeTypeLabel_23959;
			System.Windows.Forms.Label ChangesetLabel_01019;
			this.IntegrationQueueIDLabel = new System.Windows.Forms.Label();
			this.InputLabel = new System.Windows.Forms.Label();
			this.OutputLabel = new System.Windows.Forms.Label();
			this.TimeOutLabel = new System.Windows.Forms.Label();
			this.NameLabel = new System.Windows.Forms.Label();
			this.ThreadCountLabel = new System.Windows.Forms.Label();
			this.EntityTypeLabel = new System.Windows.Forms.Label();
			this.ChangeTypeLabel = new System.Windows.Forms.Label();
			this.ChangesetLabel = new System.Windows.Forms.Label();
			this.IntegrationQueueIDDbcTextBox = new GEst.UI.DbcTextBox();
			this.InputDbcTextBox = new GEst.UI.DbcTextBox();
			this.OutputDbcTextBox = new GEst.UI.DbcTextBox();
			this.TimeOutZENDATRANumBox = new GEst.UI.DbcNumBox();
			this.NameDbcTextBox = new GEst.UI.DbcTextBox();
			this.ThreadCountZENDATRANumBox = new GEst.UI.DbcNumBox();
			this.EntityTypeRaldaViaLinkBox = new GEst.UI.DbcLinkBox();
			this.ChangeTypeDbcComboBoxTbl = new GEst.UI.DbcComboBoxTbl();
			this.ChangesetRaldaViaLinkBox = new GEst.UI.DbcLinkBox();
			( (System.ComponentModel.ISupportInitialize)( this.errorProvider ) ).BeginInit();
			( (System.ComponentModel.ISupportInitialize)( this.presetProvider ) ).BeginInit();
			this.SuspendLayout();
			//
			// IntegrationQueueIDLabel
			//
			IntegrationQueueIDLabel_22268				= this.IntegrationQueueIDLabel;
			this.IntegrationQueueIDLabel.AutoSize		= true;
			this.IntegrationQueueIDLabel.Location		= new System.Drawing.Point( 27, 17 );
			this.IntegrationQueueIDLabel.Name			= "IntegrationQueueIDLabel";
			this.IntegrationQueueIDLabel.Size			= new System.Drawing.Size( 219, 13 );
			this.IntegrationQueueIDLabel.TabIndex		= 0;
			this.IntegrationQueueIDLabel.Text			= "Идентификатор интеграционной очереди:";
			//
			// InputLabel
			//
			InputLabel_56488							= this.InputLabel;
			this.InputLabel.AutoSize					= true;
			this.InputLabel.Location					= new System.Drawing.Point( 27, 56 );
			this.InputLabel.Name						= "InputLabel";
			this.InputLabel.Size						= new System.Drawing.Size( 61, 13 );
			this.InputLabel.TabIndex					= 2;
			this.InputLabel.Text						= "Входящие:";
			//
			// OutputLabel
			//
			OutputLabel_42114							= this.OutputLabel;
			this.OutputLabel.AutoSize					= true;
			this.OutputLabel.Location					= new System.Drawing.Point( 27, 95 );
			this.OutputLabel.Name						= "OutputLabel";
			this.OutputLabel.Size						= new System.Drawing.Size( 68, 13 );
			this.OutputLabel.TabIndex					= 4;
			this.OutputLabel.Text						= "Исходящие:";
			//
			// TimeOutLabel
			//
			TimeOutLabel_41813							= this.TimeOutLabel;
			this.TimeOutLabel.AutoSize					= true;
			this.TimeOutLabel.Location					= new System.Drawing.Point( 27, 212 );
			this.TimeOutLabel.Name						= "TimeOutLabel";
			this.TimeOutLabel.Size						= new System.Drawing.Size( 244, 13 );
			this.TimeOutLabel.TabIndex					= 6;
			this.TimeOutLabel.Text						= "Время ожидания между запросами к очереди:";
			//
			// NameLabel
			//
			NameLabel_32405								= this.NameLabel;
			this.NameLabel.AutoSize						= true;
			this.NameLabel.Location						= new System.Drawing.Point( 27, 134 );
			this.NameLabel.Name							= "NameLabel";
			this.NameLabel.Size							= new System.Drawing.Size( 104, 13 );
			this.NameLabel.TabIndex						= 8;
			this.NameLabel.Text							= "Название очереди:";
			//
			// ThreadCountLabel
			//
			ThreadCountLabel_55240						= this.ThreadCountLabel;
			this.ThreadCountLabel.AutoSize				= true;
			this.ThreadCountLabel.Location				= new System.Drawing.Point( 27, 251 );
			this.ThreadCountLabel.Name					= "ThreadCountLabel";
			this.ThreadCountLabel.Size					= new System.Drawing.Size( 184, 13 );
			this.ThreadCountLabel.TabIndex				= 10;
			this.ThreadCountLabel.Text					= "Количество запускаемых потоков:";
			//
			// EntityTypeLabel
			//
			EntityTypeLabel_54576						= this.EntityTypeLabel;
			this.EntityTypeLabel.AutoSize				= true;
			this.EntityTypeLabel.Location				= new System.Drawing.Point( 305, 17 );
			this.EntityTypeLabel.Name					= "EntityTypeLabel";
			this.EntityTypeLabel.Size					= new System.Drawing.Size( 74, 13 );
			this.EntityTypeLabel.TabIndex				= 12;
			this.EntityTypeLabel.Text					= "Тип объекта:";
			//
			// ChangeTypeLabel
			//
			ChangeTypeLabel_23959						= this.ChangeTypeLabel;
			this.ChangeTypeLabel.AutoSize				= true;
			this.ChangeTypeLabel.Location				= new System.Drawing.Point( 27, 172 );
			this.ChangeTypeLabel.Name					= "ChangeTypeLabel";
			this.ChangeTypeLabel.Size					= new System.Drawing.Size( 88, 13 );
			this.ChangeTypeLabel.TabIndex				= 14;
			this.ChangeTypeLabel.Text					= "Тип изменений:";
			//
			// ChangesetLabel
			//
			ChangesetLabel_01019						= this.ChangesetLabel;
			this.ChangesetLabel.AutoSize				= true;
			this.ChangesetLabel.Location				= new System.Drawing.Point( 305, 56 );
			this.ChangesetLabel.Name					= "ChangesetLabel";
			this.ChangesetLabel.Size					= new System.Drawing.Size( 100, 13 );
			this.ChangesetLabel.TabIndex				= 16;
			this.ChangesetLabel.Text					= "Пакет изменений:";
			//
			// IntegrationQueueIDDbcTextBox
			//
			this.IntegrationQueueIDDbcTextBox.ForceReadOnly  = true;
			this.IntegrationQueueIDDbcTextBox.Location		= new System.Drawing.Point( 30, 33 );
			this.IntegrationQueueIDDbcTextBox.Name			= "IntegrationQueueIDDbcTextBox";
			this.IntegrationQueueIDDbcTextBox.Size			= new System.Drawing.Size( 224, 20 );
			this.IntegrationQueueIDDbcTextBox.TabIndex		= 1;
			//
			// InputDbcTextBox
			//
			this.InputDbcTextBox.Location		= new System.Drawing.Point( 30, 72 );
			this.InputDbcTextBox.Name			= "InputDbcTextBox";
			this.InputDbcTextBox.Size			= new System.Drawing.Size( 224, 20 );
			this.InputDbcTextBox.TabIndex		= 3;
			//
			// OutputDbcTextBox
			//
			this.OutputDbcTextBox.Location		= new System.Drawing.Point( 30, 111 );
			this.OutputDbcTextBox.Name			= "OutputDbcTextBox";
			this.OutputDbcTextBox.Size			= new System.Drawing.Size( 224, 20 );
			this.OutputDbcTextBox.TabIndex		= 5;
			//
			// TimeOutZENDATRANumBox
			//
			this.TimeOutZENDATRANumBox.Location		= new System.Drawing.Point( 30, 228 );
			this.TimeOutZENDATRANumBox.MaxValue		= new decimal( new int[] { 100,0,0,0} );
			this.TimeOutZENDATRANumBox.MinValue		= new decimal( new int[] { 0,0,0,0} );
			this.TimeOutZENDATRANumBox.Name			= "TimeOutZENDATRANumBox";
			this.TimeOutZENDATRANumBox.Size			= new System.Drawing.Size( 85, 20 );
			this.TimeOutZENDATRANumBox.TabIndex		= 7;
			//
			// NameDbcTextBox
			//
			this.NameDbcTextBox.Location		= new System.Drawing.Point( 30, 150 );
			this.NameDbcTextBox.Name			= "NameDbcTextBox";
			this.NameDbcTextBox.Size			= new System.Drawing.Size( 224, 20 );
			this.NameDbcTextBox.TabIndex		= 9;
			//
			// ThreadCountZENDATRANumBox
			//
			this.ThreadCountZENDATRANumBox.Location		= new System.Drawing.Point( 30, 267 );
			this.ThreadCountZENDATRANumBox.MaxValue		= new decimal( new int[] { 100,0,0,0} );
			this.ThreadCountZENDATRANumBox.MinValue		= new decimal( new int[] { 0,0,0,0} );
			this.ThreadCountZENDATRANumBox.Name			= "ThreadCountZENDATRANumBox";
			this.ThreadCountZENDATRANumBox.Size			= new System.Drawing.Size( 85, 20 );
			this.ThreadCountZENDATRANumBox.TabIndex		= 11;
			//
			// EntityTypeRaldaViaLinkBox
			//
			this.EntityTypeRaldaViaLinkBox.BorderStyle			= System.Windows.Forms.BorderStyle.Fixed3D;
			this.EntityTypeRaldaViaLinkBox.EnteredText		= "";
			this.EntityTypeRaldaViaLinkBox.Font				= new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)( 204 )) );
			this.EntityTypeRaldaViaLinkBox.Location			= new System.Drawing.Point( 308, 33 );
			this.EntityTypeRaldaViaLinkBox.Name				= "EntityTypeRaldaViaLinkBox";
			this.EntityTypeRaldaViaLinkBox.Size				= new System.Drawing.Size( 224, 20 );
			this.EntityTypeRaldaViaLinkBox.TabIndex			= 13;
			//
			// ChangeTypeDbcComboBoxTbl
			//
			this.ChangeTypeDbcComboBoxTbl.DropDownStyle		= System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ChangeTypeDbcComboBoxTbl.AttributeMode		= GEst.UI.ComboBoxAttributeMode.Value;
			this.ChangeTypeDbcComboBoxTbl.FormattingEnabled		= true;
			this.ChangeTypeDbcComboBoxTbl.Location		= new System.Drawing.Point( 30, 188 );
			this.ChangeTypeDbcComboBoxTbl.Name			= "ChangeTypeDbcComboBoxTbl";
			this.ChangeTypeDbcComboBoxTbl.Size			= new System.Drawing.Size( 224, 21 );
			this.ChangeTypeDbcComboBoxTbl.TabIndex		= 15;
			//
			// ChangesetRaldaViaLinkBox
			//
			this.ChangesetRaldaViaLinkBox.BorderStyle			= System.Windows.Forms.BorderStyle.Fixed3D;
			this.ChangesetRaldaViaLinkBox.EnteredText		= "";
			this.ChangesetRaldaViaLinkBox.Font				= new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)( 204 )) );
			this.ChangesetRaldaViaLinkBox.Location			= new System.Drawing.Point( 308, 72 );
			this.ChangesetRaldaViaLinkBox.Name				= "ChangesetRaldaViaLinkBox";
			this.ChangesetRaldaViaLinkBox.Size				= new System.Drawing.Size( 224, 20 );
			this.ChangesetRaldaViaLinkBox.TabIndex			= 17;
			//
			// IntegrationQueueHistoryForm
			//
			this.AutoScaleMode		= System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add( IntegrationQueueIDLabel_22268 );
			this.Controls.Add( this.IntegrationQueueIDDbcTextBox );
			this.Controls.Add( InputLabel_56488 );
			this.Controls.Add( this.InputDbcTextBox );
			this.Controls.Add( OutputLabel_42114 );
			this.Controls.Add( this.OutputDbcTextBox );
			this.Controls.Add( TimeOutLabel_41813 );
			this.Controls.Add( this.TimeOutZENDATRANumBox );
			this.Controls.Add( NameLabel_32405 );
			this.Controls.Add( this.NameDbcTextBox );
			this.Controls.Add( ThreadCountLabel_55240 );
			this.Controls.Add( this.ThreadCountZENDATRANumBox );
			this.Controls.Add( EntityTypeLabel_54576 );
			this.Controls.Add( this.EntityTypeRaldaViaLinkBox );
			this.Controls.Add( ChangeTypeLabel_23959 );
			this.Controls.Add( this.ChangeTypeDbcComboBoxTbl );
			this.Controls.Add( ChangesetLabel_01019 );
			this.Controls.Add( this.ChangesetRaldaViaLinkBox );
			this.FetchMode		= GEst.UI.FetchMode.OnceForTimeIfNotExists;
			this.MaximumSize = new System.Drawing.Size(666, 385);
			this.MinimumSize = new System.Drawing.Size(538, 294);
			this.Name			= "IntegrationQueueHistoryForm";
			this.Size			= new System.Drawing.Size( 666, 385 );
			( (System.ComponentModel.ISupportInitialize)( this.errorProvider ) ).EndInit();
			( (System.ComponentModel.ISupportInitialize)( this.presetProvider ) ).EndInit();
			this.ResumeLayout( false );
			this.PerformLayout();
		}
	
		#endregion Инициализация формы
		
		#region Объявление контролов
		
		/// <summary>
		/// Контрол для отображения, редактирования идентификотора интеграционной очереди.
		/// </summary>
		private GEst.UI.DbcTextBox IntegrationQueueIDDbcTextBox;

		/// <summary>
		/// Контрол для отображения, редактирования входящих.
		/// </summary>
		private GEst.UI.DbcTextBox InputDbcTextBox;

		/// <summary>
		/// Контрол для отображения, редактирования исходящих.
		/// </summary>
		private GEst.UI.DbcTextBox OutputDbcTextBox;

		/// <summary>
		/// Контрол для отображения, редактирования времени ожидания между запросами к очереди.
		/// </summary>
		private GEst.UI.DbcNumBox TimeOutZENDATRANumBox;

		/// <summary>
		/// Контрол для отображения, редактирования название очереди.
		/// </summary>
		private GEst.UI.DbcTextBox NameDbcTextBox;

		/// <summary>
		/// Контрол для отображения, редактирования количество запускаемых потоков.
		/// </summary>
		private GEst.UI.DbcNumBox ThreadCountZENDATRANumBox;

		/// <summary>
		/// Контрол для отображения, редактирования типа объекта.
		/// </summary>
		private GEst.UI.DbcLinkBox EntityTypeRaldaViaLinkBox;

		/// <summary>
		/// Контрол для отображения, редактирования типа изменения.
		/// </summary>
		private GEst.UI.DbcComboBoxTbl ChangeTypeDbcComboBoxTbl;

		/// <summary>
		/// Контрол для отображения, редактирования пакета изменений.
		/// </summary>
		private GEst.UI.DbcLinkBox ChangesetRaldaViaLinkBox;
		
		#endregion Объявление контролов
		
		#region Дополнительные объявления контролов
		
		/// <summary>
		/// Надпись для контрола IntegrationQueueIDDbcTextBox - Идентификатор интеграционной очереди
		/// </summary>
		private System.Windows.Forms.Label IntegrationQueueIDLabel;
	
		/// <summary>
		/// Надпись для контрола InputDbcTextBox - Входящие
		/// </summary>
		private System.Windows.Forms.Label InputLabel;
	
		/// <summary>
		/// Надпись для контрола OutputDbcTextBox - Исходящие
		/// </summary>
		private System.Windows.Forms.Label OutputLabel;
	
		/// <summary>
		/// Надпись для контрола TimeOutZENDATRANumBox - Время ожидания между запросами к очереди
		/// </summary>
		private System.Windows.Forms.Label TimeOutLabel;
	
		/// <summary>
		/// Надпись для контрола NameDbcTextBox - Название очереди
		/// </summary>
		private System.Windows.Forms.Label NameLabel;
	
		/// <summary>
		/// Надпись для контрола ThreadCountZENDATRANumBox - Количество запускаемых потоков
		/// </summary>
		private System.Windows.Forms.Label ThreadCountLabel;
	
		/// <summary>
		/// Надпись для контрола EntityTypeRaldaViaLinkBox - Тип объекта
		/// </summary>
		private System.Windows.Forms.Label EntityTypeLabel;
	
		/// <summary>
		/// Надпись для контрола ChangeTypeDbcComboBoxTbl - Тип изменений
		/// </summary>
		private System.Windows.Forms.Label ChangeTypeLabel;
	
		/// <summary>
		/// Надпись для контрола ChangesetRaldaViaLinkBox - Пакет изменений
		/// </summary>
		private System.Windows.Forms.Label ChangesetLabel;
		
		#endregion Дополнительные объявления контролов
    }
}
