/*
 * Exports MTR invoices to the GIS as zip archives. ExecuteProcess runs only for the
 * "UnloadSchetToGISProcess" action that GetProcessItems registers. It selects the
 * IES.MTR_SCHET_LPU records matched by the process's grouping condition and calls ExportSchetFiles
 * once per record. All archives are collected in one dictionary keyed by archive name, and that
 * dictionary goes to processOutput at the end. A repeated archive name anywhere in the run throws,
 * which stops the whole export.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Xml;

namespace MtrGisExport {
  class MtrSchetGisUnloadProcess : __nac0c8045707501c2acac156f.__n59f5df3adaaa49846cabfd23 {

    /// <summary>
    /// Builds on the base list from ActionCatalog and adds the descriptor whose name ExecuteProcess
    /// compares against, so the two strings must stay identical.
    /// </summary>
    public override System.Collections.Generic.List<__naa539dbe0fa7b0275771f9a9.ActionDescriptor>    GetProcessItems() {
      var functionList = AppServices.ActionCatalog.isw( this);
      var f = new __naa539dbe0fa7b0275771f9a9.ActionDescriptor( "UnloadSchetToGISProcess", ( string) null);
      functionList.Add( f);
      return functionList;
    }

    public override void ExecuteProcess( RaldaVia.Common.Process vclProcess, RaldaVia.Common.ProcessOutput processOutput) {
      // The process name must match "UnloadSchetToGISProcess"; otherwise the method does nothing
      // and writes no output.
      if( AppServices.TextMatcher.f694fd20a3624a6981c0ed71bc1ef30b( AppServices.ProcessNames.itw( vclProcess), "UnloadSchetToGISProcess")) {
        // If the process object is not a GroupingItem, the cast yields null and nothing is
        // exported.
        var unloadSchetToGISProcess = AppServices.f27c9d57a6fc41a28442ad5cf63e03e8.ith( vclProcess) as b7d3556ee62a43bc8b398003359d1037.GroupingItem;
        if( unloadSchetToGISProcess != null) {
          // This dictionary is shared by every ExportSchetFiles call in the loop, so archive names
          // must be unique across all selected records, not just within one.
          var xmlFiles = new Dictionary < string, byte[]>();
          // When this lookup value matches "Again", ExportSchetFiles takes its early branch for
          // records that already have attached data.
          var modelName = AppServices.ProcessLookup.itt( vclProcess, "UnloadSchetToGISResult") as string;
          
          // Выведем прогресс бар...
          AppServices.e54c735f7ccf4180869f8ea626843a71.jni( vclProcess, 0, "Подготовка выгрузки МТР от МО в ГИС");

          int processSendedFileCount = 0;
          var piList = new f66a78535f394dee8f973086ff9aeca8.MessageList();
          AppServices.c1f882243ab4478dba0b46892f2e050a.aa4ea11106f54a6c893d43b58388ce2b( piList, new d6d118a0234a4d72ba085a2eb52bc70c.ConditionGroup( new f7862eadbcc14a7e8b132812492a1e92.Condition[] { __nafd31fe1913763d8b45db4d5.__ned0684cfe095fb22ab2adf40.a10abd146ab94c5ca853ebbc5860eba7, __n07d6828c20aaa3847a32b948.__n270c67cbefe0a292e953e4c8.__n6341187343c779e85efbca51 }));

          // Подготовим записи заголовков результирующих файлов выгрузки
          var schetLpuQuery = new __n84dfeb618fcefccef34a5611.EntityQuery( "IES.MTR_SCHET_LPU", ( f7862eadbcc14a7e8b132812492a1e92.Condition) unloadSchetToGISProcess) {
            e175b5af764c45259d873157d8e4aad3     = true
          , f4266e10a30e44ca8d4aba639f80ab36  = IsolationLevel.Snapshot
          };
          // The query reads in snapshot isolation, so each row comes from one consistent database
          // state.
          AppServices.bb49935e02d24075867b5223ae0f63aa.dd5f91d2afa44649986861e2dd16f2aa( schetLpuQuery, piList);

          var schetPlan = AppServices.xc.fzr( schetLpuQuery);
          foreach( __nafd31fe1913763d8b45db4d5.__ned0684cfe095fb22ab2adf40 schetMtrOtMo in schetPlan) {
            // Выведем прогресс бар...
            processSendedFileCount += 1;
            // The percentage uses integer division. For example, if the total call returns 8, the
            // third record gives 3 * 100 / 8 = 37.
            int processPercent = processSendedFileCount * 100 / AppServices.xd.f5c46b089bee45169ff7b5c65b4a1529( schetPlan);
            AppServices.e54c735f7ccf4180869f8ea626843a71.jni( vclProcess, processPercent, AppServices.sr.fhg( "{0} файлов из {1}", processSendedFileCount, AppServices.xd.f5c46b089bee45169ff7b5c65b4a1529( schetPlan)));
            ExportSchetFiles( schetMtrOtMo, xmlFiles, modelName);
          }
          
          // Выведем прогресс бар...
          AppServices.azj.kyr( vclProcess, true, true, true, 100, "Выгрузка МТР от МО в ГИС");

          // processOutput receives every collected archive at once, only after all records have
          // been processed.
          AppServices.ResponseWriter.c26df006706b4b69a15268a9f6feea49( processOutput, vclProcess, xmlFiles);

          // Выведем прогресс бар...
          AppServices.e54c735f7ccf4180869f8ea626843a71.jni( vclProcess, 100, "Готово...");
        }
      }
    }

    /// <summary>
    /// Adds zero or one archive per record to xmlFiles. Outside the "Again" branch it also attaches
    /// the archive to the record.
    /// </summary>
    public static void ExportSchetFiles( __nafd31fe1913763d8b45db4d5.__ned0684cfe095fb22ab2adf40 schet, Dictionary< string, byte[]> xmlFiles, 
    string MODEL_NAME = null) {
      // This branch needs both the value read from the record and a MODEL_NAME that matches
      // "Again". The stored procedure is then skipped, and the existing data is repackaged without
      // updating the record.
      if( AppServices.c9e3d323652d437285417cec15237f80.mjg( schet) != null && AppServices.TextMatcher.f694fd20a3624a6981c0ed71bc1ef30b(MODEL_NAME, "Again")) {

        // The file name is derived from the record's own data. The archive gets a ".zip" suffix
        // and its single entry gets ".XML".
        string fileName = AppServices.qv.ad4b85ffc429495cb31f640bf43fb69d( AppServices.d99e5ba7fee04794b6e1cb35949d117b.gcc( AppServices.abg.gxc( AppServices.c9e3d323652d437285417cec15237f80.mjg( schet))));

        var p = new bh.ExportFile();
        p.cuh = AppServices.aoj.jns( AppServices.c9e3d323652d437285417cec15237f80.mjg( schet));
        p.ce0011fa7ef047f1a927dcef7185e740 = AppServices.ra.eyp( fileName, ".XML");

        var packList = new fbd9e01cab914f24858409051cead9a8.FileSet();
        AppServices.c50f5744e57c4327b689d5cdbc599e83.hps( packList).Add( p);

        // A second record that yields the same name ends the run with an exception instead of
        // overwriting the first archive.
        if( !xmlFiles.ContainsKey( AppServices.ra.eyp( fileName, ".zip"))) {
          xmlFiles.Add( AppServices.ra.eyp( fileName, ".zip"), AppServices.agj.iar( packList));
        } else {
          throw new Exception( "Процедура выгрузки МТР от МО в ГИС вернула дублирующее имя файла " + fileName + ".zip");
        }
        return ;
      }

      var packetList = new List<object>();

      // Подготовим входные параметры процедуры, скормим их и получим результирующий
      // набор входных документов для отправки в ГИС...
      using( IDbConnection connection = AppServices.d82e5c843ff741d398942add6719bdfe.jnz( AppServices.aol.fdbcfd0fc5414c258aa1ffa1de74041a())) {
        // The connection is opened before the transaction is created and bound to the command.
        AppServices.b0e04e1b110243718fef5b244d623682.aec18543af644b859010dc5673da19a9( connection);
        using( IDbTransaction transaction = AppServices.azf.kyh( connection)) {
          using( IDbCommand command = AppServices.a08f27886e3e4f728a0fabe9f07aca64.jnx( AppServices.aol.fdbcfd0fc5414c258aa1ffa1de74041a())) {
            AppServices.azg.kyj( command, transaction);
            AppServices.aom.e7d0f2d889f3460d9bd3652590f37cd6( command, AppServices.azh.bea33ee95935427ba866ef2340f30b7d( transaction));
            AppServices.aop.f539e9c68d4145f6b90f3696ef019e94( command, AppServices.aoo.f3f223a2e69541b18f8d0fefc503bf41( co.jl.a2e680d083a54dc09a50c02916fb2d8d, "sp_GetSchetMtrOtMoGIS_Main"));
            AppServices.aon.jof( command, CommandType.StoredProcedure);
            // 6000 is the timeout value given to the command for this stored procedure call.
            AppServices.e14010da2bd04e04aa9b2c4e09ab47fb.fbc980b936464cb1bb4a50342518b50a( command, 6000);
            // The procedure receives one input, SchetID, taken from the record.
            AppServices.aor.jon( AppServices.b6693206fa7f4b47bec6e40ac2f76250.jok( command), AppServices.aoq.e8eaa0166ffa46158738fd3e5123304a( AppServices.aol.fdbcfd0fc5414c258aa1ffa1de74041a(), "SchetID", AppServices.yx.gmz( schet)));

            using( var reader = ( IDataReader) AppServices.e08a8a7ba0c542e8862a05a934778bd6.jor( command, __n7cd0576c8f08a0f4b4f9d544.ReaderBehavior.Default, AppServices.aos.b617ae65c9934af495a771b30a5c2fab(), null)) {
              while( AppServices.aou.jox( reader)) {
                // Each result row holds a file name in column 0 and XML text in column 1. A value
                // that is not a string becomes null through the as casts.
                string outputFileName = AppServices.aot.jot( reader, 0) as string;
                string outputFileContent = AppServices.aot.jot( reader, 1) as string;
                // Rows that fail the check on their name are skipped silently. A row that passes
                // it but whose content matches the same check aborts the export.
                if( !AppServices.qi.etl( outputFileName)) {
                  if( AppServices.qi.etl( outputFileContent)) {
                    throw new Exception( "Процедура выгрузки МТР от МО в ГИС вернула пустой xml!");
                  }

                  // The XML is parsed and written back through an XmlWriter, so malformed text
                  // from the procedure throws here and output settings are applied uniformly.
                  XmlDocument xmlDocument = new XmlDocument();
                  AppServices.atk.d9eb1dd0263b4939887eed009cf1b838( xmlDocument, outputFileContent);
                  StringBuilder xmlString = new StringBuilder();
                  var xmSW = xmlString;
                  var xmlWriterSets = new XmlWriterSettings();
                  AppServices.ue.b541b6246f4549ce9a615cd9879e7d42( xmlWriterSets, true);
                  AppServices.ud.a69dcccc629d40489e59448fefc58892( xmlWriterSets, AppServices.atc.kdj( 1251));

                  var p = new bh.ExportFile();

                  using( var xmlWriter = AppServices.aov.jpa( xmSW, xmlWriterSets)) {
                    AppServices.aow.jpc( xmlDocument, xmlWriter);
                  }

                  p.ce0011fa7ef047f1a927dcef7185e740 = outputFileName;
                  p.cuh = AppServices.qu.e3697620790e44ce9dc6b2b68bcd9a43( AppServices.df889500dd9346059acc8505fb72c3e3.hzp( "Windows-1251"), AppServices.VersionFormatter.cae4ae27058349048028a1324c40bae0( xmlString));

                  packetList.Add( p);
                }
              }
              AppServices.bla.mji( reader);
            }
          }
          AppServices.azi.kyp( transaction);
        }
      }

      var inform1DSschemaList = new fbd9e01cab914f24858409051cead9a8.FileSet();


      foreach( bh.ExportFile packetFile in packetList) {
        AppServices.c50f5744e57c4327b689d5cdbc599e83.hps( inform1DSschemaList).Add( packetFile);
      }

      // If there are no packets, nothing is added to xmlFiles and the record is left unchanged.
      if( packetList.Count <= 0) {
        return;
      }


      // Нам также нужно сформировать "файл-обертку" для пакета (файлов).
      inform1DSschemaList.ce9c025c1c294573bd217360305a4803 = AppServices.ra.eyp(AppServices.qv.ad4b85ffc429495cb31f640bf43fb69d(AppServices.c50f5744e57c4327b689d5cdbc599e83.hps(inform1DSschemaList)[0].ce0011fa7ef047f1a927dcef7185e740), ".zip");

      // Добавим контейнер в словарь...
      if( !xmlFiles.ContainsKey( inform1DSschemaList.ce9c025c1c294573bd217360305a4803)) {
        xmlFiles.Add( inform1DSschemaList.ce9c025c1c294573bd217360305a4803, AppServices.agj.iar(inform1DSschemaList));
      } else {
        throw new Exception( AppServices.ra.eyp( "Процедура выгрузки МТР от МО в ГИС вернула дублирующее имя файла ", inform1DSschemaList.ce9c025c1c294573bd217360305a4803));
      }

      // Creates a RaldaVia.FILE entity under the record's collection and gives it the same archive
      // name and content as the dictionary entry.
      var fileEntity = ( __n07d6828c20aaa3847a32b948.__n270c67cbefe0a292e953e4c8) AppServices.akg.f623d0d100ee496ba5c04f5044c1d3cd( ( ( __n0f100f724403e865a114f462.ActEntry) schet).__n7881579d8e8e3f0e925b9ac2, "RaldaVia.FILE", true);
        
      AppServices.wy.fzb( AppServices.abg.gxc( fileEntity), inform1DSschemaList.ce9c025c1c294573bd217360305a4803);
      AppServices.a6a74989b82043a78151dbe2a93c5226.dc23bbda4b71463188d3157ae536fdca( AppServices.zw.grl( fileEntity), AppServices.agj.iar(inform1DSschemaList));
      AppServices.b8d79eaa63314517ba7740393121df2f.be7b4c0b7e2c432e82776ebf7988acc9( schet, fileEntity);

      AppServices.ww.b0f336f06ed0462e8a5ef6aac9c35923( schet);
    }
  }
}
