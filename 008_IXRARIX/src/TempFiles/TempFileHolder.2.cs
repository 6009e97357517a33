/*
 * Holds a working folder path and serves the "TempFileLoadProcess" process, which writes the
 * incoming payload to a file and returns that file's name in the output. LoadState resolves the
 * folder from the field, a setting or a fallback, then prepares it. The path helpers combine the
 * folder with a generated name, and the reset method clears the path.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using RaldaVia.Entities;
using RaldaVia.Tools;
using RaldaVia.Common;
using System.Xml.XPath;
using RaldaVia.Expressions;

namespace TempFiles {
public partial class TempFileHolder : LockEvent {
public TempFileHolder():base(){
AppServices.bfb275d967ce4898b4e90fdf6e10332f.fdbef76bf88448ba83d0ac48c1257ca4(this, "Холдер временных файлов");this.defaultInstance = this;}
					
public override void HandleTempFileLoad(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput output){
// The payload is read twice, once as byte[] and once as string. The exception fires only when
// there is no byte array and the string check holds. When the check holds the bytes are written,
// otherwise the string is passed along with the target name.
if (AppServices.TextMatcher.f694fd20a3624a6981c0ed71bc1ef30b(AppServices.ProcessNames.itw(process), "TempFileLoadProcess")){byte[] buffer = AppServices.f27c9d57a6fc41a28442ad5cf63e03e8.ith(process) as byte[];string stream = AppServices.f27c9d57a6fc41a28442ad5cf63e03e8.ith(process) as string;if (buffer == null && AppServices.qi.etl(stream))throw new Exception("Неверный тип данных");string fileName = AppServices.dacabfd185dd4e2da91a3ec5f8128ceb.ngc(this);if (AppServices.qi.etl(stream)) {
AppServices.azq.kzn(fileName, buffer);} else {
AppServices.ff0673ab36274d16a75e0a37057b9b56.b29ce6ef63ed4d799bdc57c3601a916b(stream, fileName);}AppServices.ResponseWriter.c26df006706b4b69a15268a9f6feea49(output, process, fileName);}}
					
public override List<ActionDescriptor> GetProcessDescriptors(){
return new List<ActionDescriptor>{new ActionDescriptor("TempFileLoadProcess", null)};}
					
public string CreateTempFilePath(){
try {
// Any failure is logged and rethrown as a new Exception that carries only a message derived from
// ex.
string path = AppServices.ra.eyq(this.tempFolderPath, AppServices.qk.eug("{0}", AppServices.b250e9e6f00c451181d54b86cee3805f.ezo()));AppServices.d9b9b1e48c8740d5ad2518abab400e6c.ktc(path);return path;}  catch(Exception ex) {
AppServices.be2c5c75ad784dbeac7b565fd0fa6d08.fgi(AppServices.qk.eug("", ex), AppServices.byf.nyz(AppServices.bye.nyx(this)).__n952cbcdc740feb9cd7617bc5);throw new Exception(AppServices.qd.esn(ex));}}
					
public string GetTempBackupPath(){
AppServices.b3dd3f8656c146f1b83ec53d3cd6f2a3.icj(this);
// The icj and ick calls bracket the path build, and finally makes sure ick runs even if building
// the path throws. Nothing is done on disk here.
try {return AppServices.ra.eyq(this.tempFolderPath, AppServices.qk.eug("{0}.TMP", AppServices.b250e9e6f00c451181d54b86cee3805f.ezo()));} finally {AppServices.b3dd3f8656c146f1b83ec53d3cd6f2a3.ick(this);}}
		
protected override void LoadState(Dictionary<String, object> values){
// The base state is restored first, so the field can already hold a path. Only when the field
// fails the check is the "TempFolderPath" setting used, with "TempFolder" under the fallback root
// when that setting is null. Errors are logged and swallowed, so loading continues with whatever
// path was set.
AppServices.bwl.ntc(this, values);try {if (AppServices.qi.etl(this.tempFolderPath)) {
this.tempFolderPath = AppServices.f46923b5c5c14f0e84952117368a4c49.okm(this, "TempFolderPath") ?? AppServices.ra.eyq(AppServices.ql.a0a70ae811624c00a0df50b6ab68fda2(), "TempFolder");}if (AppServices.qi.ets(this.tempFolderPath)) {
AppServices.cjg.pmv(this.tempFolderPath, true);}AppServices.d9b9b1e48c8740d5ad2518abab400e6c.ktc(this.tempFolderPath);}  catch(Exception ex) {
AppServices.be2c5c75ad784dbeac7b565fd0fa6d08.fgi(AppServices.qk.eug("", ex), AppServices.byf.nyz(AppServices.bye.nyx(this)).__n952cbcdc740feb9cd7617bc5);}}
		
protected override void __n6e7f8d63d08d44f360b0ffab(){
try {if (AppServices.qi.ets(this.tempFolderPath)) {
AppServices.cjg.pmv(this.tempFolderPath, true);}}  catch(Exception ex) {
// The path is set to null outside the try, so it is cleared even when the cleanup call throws.
AppServices.be2c5c75ad784dbeac7b565fd0fa6d08.fgi(AppServices.qk.eug("", ex), AppServices.byf.nyz(AppServices.bye.nyx(this)).__n952cbcdc740feb9cd7617bc5);}this.tempFolderPath = null;}
	}
}
