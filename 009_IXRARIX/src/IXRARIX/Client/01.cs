using IXRARIX.Client.Controls.WinForms;
using IXRARIX.Client.Controls.WinForms.Printing;
using IXRARIX.Entities;
using IXRARIX.Entities.Constants;
using IXRARIX.Entities.EntityFilters;
using IES.WELTELIN.Client.WELTELINCheckers;
using IES.WELTELIN.Client.WELTELINImporter;
using STUManageDocuments;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics.Eventing.Reader;
using System.Linq;
using System.Runtime.Remoting.Contexts;
using System.Windows.Forms;
using System.Xml.Serialization;
using RaldaVia.Attributes;
using RaldaVia.Client;
using RaldaVia.Entities;
using RaldaVia.Expressions;
using RaldaVia.Extensions;
using RaldaVia.Interfases;
using RaldaVia.SDProcessing.CatObj;
using RaldaVia.SDProcessing.CatObj.Types;
using RaldaVia.SDProcessing.Documents;
using RaldaVia.SDProcessing.Documents.Types;
using RaldaVia.SDProcessing.SignAndEncrypt;
using RaldaVia.WinForms.Controls;
using RaldaVia.Wrappers;
using RaldaVia.Xml;
using static IXRARIX.WELTELIN.Client.WELTELINImporter.FIASRESTMethods;
using SPR = IXRARIX.Entities.Constants.SPR;

namespace IXRARIX.Client
{
    //Client-часть модуля - крючок
    [Serializable]
    [ClientModuleAttr(moduleName: "Крючок СПО")]
    class CrutchClientModule :
        ClientModuleBase, IClientCommand
    {
        public void Execute(BaseCollection collection, BaseBO bo, string context, RequestType requestType)
        {
            #region InformInvTree для сабинвкоряеўки

            //This code added to correspond changes of PID:45409 and PID:49499. When subinvoice is being created - entities should be inherited from it's super invoice
            if (requestType == RequestType.Save && bo is IECase && bo.EntityStatus == EntityStatus.Persistent && !bo.HasPersistentChanges)
            {
                // The cast cannot fail: the condition above already checked bo is IECase, that it
                // is persistent, and that it has no unsaved changes.
                var eca = (IECase)bo;
                if (bo.UnitCode<decimal>(IESConstants.ATTR_HAS_SUB_INVOICE) == 1)
                {

                    // Only the LN-to-LN relation is considered. With no such relation, nothing is
                    // linked.
                    var mi = eca.MI_Rels.FirstOrDefault(m => m.OwnerKey == MetaClassEnum.LN && m.ConnKey == MetaClassEnum.LN);
                    if (mi != null)
                    {
                        var lns = mi.GetT(MetaClassEnum.LN).Select(t => t as LN);
                        if (lns != null)
                        {
                            var subInvoices = eca.ECA_HI.Select(e => e.HI);
                            foreach (var subInvoice in subInvoices)
                            {
                                var miRel = subInvoice.MI_Rels.FirstOrDefault(m => m.OwnerKey == MetaClassEnum.LN && m.ConnKey == MetaClassEnum.LN);
                                if (miRel != null)
                                {
                                    // ToDictionary throws if two sub-invoice LN share a
                                    // UnitedNumber. A null entry from the "as LN" cast throws on
                                    // k.UnitedNumber.
                                    var subInvoiceLns = miRel.GetT(MetaClassEnum.LN).Select(l => l as LN)
                                    .ToDictionary(k => k.UnitedNumber, v => v);
                                    foreach (var eachInvoice in lns)
                                    {
                                        LN parent;
                                        // Items are matched by UnitedNumber. The sub-invoice LN
                                        // with the same number becomes the parent of the case's
                                        // LN.
                                        if (subInvoiceLns.TryGetValue(eachInvoice.UnitedNumber, out parent))
                                        {
                                            // The link is made only when no relation exists in
                                            // either direction, so running this again after each
                                            // save does not create duplicates.
                                            if (HierarchyTools.AreConnectedByIERelation(bo.Context.BORepository, parent, eachInvoice)
                                                == HierarchyTools.IEConnectionWay.None)
                                            {
                                                HierarchyTools.InformInvTreeSafe(parent, eachInvoice, bo.Context.BORepository);
                                                // Only the child LN is saved here, once per newly
                                                // linked pair.
                                                bo.Context.BORepository.Save(eachInvoice, context);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            #endregion
        }
    }

    //Client-часть модуля Бесплатного ЛС
    [Serializable]
    [ClientModuleAttr(moduleName: "Очередь таблотчеитов")]
    class DispDirectClientModule :
        ClientModuleBase, IClientCommand
    {
        //Было ли успешное выполнение операции DispDirect.OperationID
        bool OperationWasSuccessful;
        //Время начала выполнения операции DispDirect.OperationID
        DateTime BeginTime;
        //Было обработано записей на момент запроса
        int? RecordCount;

        /// <summary>
        /// Выполняет данную клиентскую команду
        /// </summary>
        /// <param name="collection">Коллекция объектов, с которой работала команда сервера</param>
        /// <param name="bo">Бизнес-объект - "владелец" данных коллекции</param>
        /// <param name="requestType">Тип отработанного запроса</param>
        public void Execute(BaseCollection collection, BaseBO bo, string context, RequestType requestType)
        {
            //Операция DispDirect.OperationId
            var dispDirect = bo as DispDirect;
            // Only DispDirect owners are handled. Any other owner, or a null one, leaves the
            // stored state untouched.
            if (dispDirect == null)
                return;
            // Everything below reads collection.First() and casts its units, so an empty
            // collection or a missing ATTR_COUNTREAL throws here.
            ;
            //Количество обработанных записей
            var RecordCountOld = RecordCount;

            //Количество обработанных записей на момент запроса причисляем
            RecordCount = ((int)collection.First().UnitCode(IESConstants.ATTR_COUNTREAL));
            //По этой причине операция не выполняется
            string reason = collection.First().UnitCode(IESConstants.ATTR_REASON);

            //Коллекция XML-файлов, присланных из СПО
            IEnumerable<DispDirectTransportXML> dispDirectTransportXMLs = dispDirect.DIS_TRXMLs;

            //Операция выполняется на транспортном уровне
            if (!OperationWasSuccessful && context == IESConstants.DispDirect_ExportRequestContext)
            {
                //Выход, если нет записанного времени начала операции
                if (BeginTime == default(DateTime))
                    return;
                //Выход, если данные не менялись
                if (RecordCountOld == RecordCount)
                    return;
                //Выход, если запрос не на сохранение
                if (requestType != RequestType.Save)
                    return;

                // This branch is reached only while no final result has been seen for this
                // operation and the context is the export request. It re-queues a tree request for
                // this DispDirect alone, identified by OwnerKey_ConnKey_ID.
                int delay;
                //Расчет времени задержки обновления инфо об операции
                delay = 3000 + (int)DateTime.Now.Subtract(BeginTime).TotalSeconds * 20;
                //Повторить запрос за данными только по операции DispDirect.OperationId
                this.ClientContext.ClientNotifier.ProcessMessage(new RaldaVia.Messages.RepeatMessage
                {
                    AddingTime = delay,
                    Message = new RaldaVia.Messages.RequestMessage
                    {
                        ReqType = RaldaVia.RequestType.ObjRequest,
                        Workflow = IESConstants.DispDirect_ClassStr,
                        Code = (dispDirect.OwnerKey.ToString() + "_" + dispDirect.ConnKey.ToString() + "_" + dispDirect.ID.ToString()),
                        RcType = (byte)RecordContentTypeEnum.Tree
                    }
                }, 0, key: null);
                // The return skips the completion steps below, so BeginTime, the error check and
                // the status check only run once the operation is no longer being polled.
                return;
            }

            //Операция окончательно выполнилась
            OperationWasSuccessful = true;
            // Pending repeat messages for this context are recalled, because the operation has
            // finished and further polling would only reload a closed result.
            this.ClientContext.ClientNotifier.RecallMessageByContext(context);//Не имеет смысла обновлять инфо об операции, т.к. она реально окончательно завершилась

            // The flag is cleared again right after the recall and set at the end of the method.
            // If an exception is thrown in between, the next call takes the polling branch again.
            OperationWasSuccessful = false;

            //Время начала выполнения операции DispDirect.OperationID
            BeginTime = new DateTime((int)(dispDirect.OperationID / 10000),
            (int)(dispDirect.OperationID - (dispDirect.OperationID / 10000) * 10000) / 100,
            (int)(dispDirect.OperationID % 100));
            //Была ли ошибка в процессе выполнения операции
            var hasErrors = ((DescriptionItem<string>)collection.First().UnitCode(IESConstants.XMLATTR_HASERRORS)).Description == "1";
            //если была ошибка в процессе выполнения и Date_init - сегодня, то повторно запускаем сопроцесс
            if (hasErrors && (DateTime.Now.Subtract(BeginTime).TotalDays < 1))
            {
                // A restart is attempted only when the result reported errors and BeginTime is
                // less than one day back. If the executor is not cached or no new record is
                // returned, no restart happens.
                RaldaVia.Entities.ISqlCommandExecutor SqlExecutor = IESCache.RestoreFromCache<ISqlCommandExecutor>(IESConstants.CACHE_SqlCommandExecutor);
                if (SqlExecutor != null)
                {
                    BaseBO newDirect = SqlExecutor.GetNewDisDirect(this.ClientContext.BORepository, this.ClientContext.CurrentUser);
                    if (newDirect != null)
                    {
                        // The new record is saved first, so the restarted export process receives
                        // the persisted instance instead of the unsaved one.
                        newDirect = ((BaseBO)this.ClientContext.BORepository.Save(newDirect, null));
                        //Повторно запускаем сопроцесс
                        this.ClientContext.RunProcess(CommandsList.DispDirect.ExportXML, IESConstants.DispDirect_ExportRequestContext, newDirect);

                    }
                }
            }

            //Если операция окончательно выполнилась
            if (PassPortOperationToStatusPacket.PassPortOperationStatus(dispDirectTransportXMLs.Cast<dynamic>(), reason, defDebug: true))
            {
                // The recall key is BeginTime.ToString(), so it depends on the current culture's
                // date format and must match the key used when the message was queued.
                this.ClientContext.ClientNotifier.RecallMessage(BeginTime.ToString(), null);
            }
            //говорим, что операция была успешно выполнена
            OperationWasSuccessful = true;
        }

    }


    //Client-часть модуля Онкологического Реестра
    [Serializable]
    [ClientModuleAttr(moduleName: "Онкобласти")]
    class CancerReestrClientModule : ClientModuleBase, IClientCommand
    {
        /// <summary>
        /// Выполняет данную клиентскую команду
        /// </summary>
        /// <param name="collection">Коллекция объектов, с которой работала команда сервера</param>
        /// <param name="bo">Бизнес-объект - "владелец" данных коллекции</param>
        /// <param name="requestType">Тип отработанного запроса</param>
        public void Execute(BaseCollection collection, BaseBO bo, string context, RequestType requestType)
        {
            // The ATTR_SIGNEDNOTED flag on the collection changes only for
            // CancerReestrNoteContext. In every other context the existing value is copied to bo
            // unchanged.
            switch (context)
            {
                case IESConstants.CancerReestrNoteContext:
                    if (requestType == RequestType.Save)
                    {
                        // The flag is set to "1" only after a Save request, and reset to "0" after
                        // any other request type in this context.
                        collection.SetUnitCode(IESConstants.ATTR_SIGNEDNOTED, "1");//Удачное окончание операции - взведем признак, что записка подписана и подхвачена
                    }
                    else
                    {
                        collection.SetUnitCode(IESConstants.ATTR_SIGNEDNOTED, "0");//В противном случае - сбросим его
                    }
                    break;
                default: break;
            };
            // The flag and GUID are copied from the collection to bo on every call, so bo always
            // mirrors the collection after the command.
            bo.UnitCode(IESConstants.ATTR_SIGNEDNOTED, collection.UnitCode(IESConstants.ATTR_SIGNEDNOTED));
            bo.UnitCode(IESConstants.ATTR_GUID, collection.UnitCode(IESConstants.ATTR_GUID));
        }

    }


    //Client-часть модуля Вариант проекта - Дисп. учет сельского населения
    [Serializable]
    [ClientModuleAttr(moduleName: "Варианта-DN_LIST")]
    class DnListClientModule : ClientModuleBase, IClientCommand
    {
        /// <summary>
        /// Выполняет данную клиентскую команду
        /// </summary>
        /// <param name="collection">Коллекция объектов, с которой работала команда сервера</param>
        /// <param name="bo">Бизнес-объект - "владелец" данных коллекции</param>
        /// <param name="requestType">Тип отработанного запроса</param>
        public void Execute(BaseCollection collection, BaseBO bo, string context, RequestType requestType)
        {
            bo.UnitCode(IESConstants.ATTR_SIGNEDNOTED, collection.UnitCode(IESConstants.ATTR_SIGNEDNOTED));
            bo.UnitCode(IESConstants.ATTR_GUID, collection.UnitCode(IESConstants.ATTR_GUID));
        }


    }


    //Client-часть модуля выгрузки ЛС в зарубежье
    [Serializable]
    [ClientModuleAttr(moduleName: "Заказ ЛС в зарубежье")]
    class ViewForForeignSMOClientModule : ClientModuleBase, IClientCommand
    {
        #region Внедрение элементов к дереву видов представлений
        public override void InitializeModule(BaseCollection commands, Hashtable features)
        {
            // Defaults are filled in only when no commands are configured. An existing non-empty
            // list is kept as it is.
            if (commands.BaseCommon.CommandsList == null || commands.BaseCommon.CommandsList.Length < 1)
            {
                // The command strings are concatenated into a single list in this order.
                commands.BaseCommon.CommandsList = CommandsList.ForForeignSMO.OrderContinue
                    + CommandsList.ForForeignSMO.OrderDelete
                    + CommandsList.Statuses.SetClose_New;
            }
        }
        #endregion
    }


    //Client-часть вспомогательного модуля - Регистрация контролов
    [Serializable]
    [ClientModuleAttr(moduleName: "Регистрация контролов")]
    class ControlRegistrationClientModule :
        ClientModuleBase, IClientCommand
    {
        public void Execute(BaseCollection collection, BaseBO bo, string context, RequestType requestType)

        {
        }
    }

    //Client-часть модуля Опроса
    [Serializable]
    [ClientModuleAttr(moduleName: "Введение изменение данных Опроса")]
    class SurveyClientModule : ClientModuleBase, IClientCommand
    {
        public void Execute(BaseCollection collection, BaseBO bo, string context, RequestType requestType)
        {


        }

    }

    //Client-часть модуля Регистрации касс
    [Serializable]
    [ClientModuleAttr(moduleName: "Регистрация и учет контролльно-кассовой техники")]
    class EconomistCashieringClientModule : ClientModuleBase, IClientCommand
    {
        #region Внедрение элементов к дереву видов представлений
        public override void InitializeModule(BaseCollection commands, Hashtable features)
        {
            if (commands.BaseCommon.CommandsList == null || commands.BaseCommon.CommandsList.Length < 1)
            {
                commands.BaseCommon.CommandsList = CommandsList.Statuses.SetClose_New;
            }
        }
        #endregion
    }

    //Client-часть модуля Наркотические любители
    [Serializable]
    [ClientModuleAttr(moduleName: "Учет Вмещений Реанимации-СДП")]
    class VCRSClientModule : ClientModuleBase, IClientCommand
    {
        #region Внедрение элементов к дереву видов представлений
        public override void InitializeModule(BaseCollection commands, Hashtable features)
        {
            if (commands.BaseCommon.CommandsList == null || commands.BaseCommon.CommandsList.Length < 1)
            {
                commands.BaseCommon.CommandsList = CommandsList.VCRS.OrderClose + CommandsList.VCRS.OrderDelete;
            }
        }
        #endregion
    }

    //Client-часть модуля Тестирушечки
    [Serializable]
    [ClientModuleAttr(moduleName: "ЭМК ИЭМК")]
    class IEMKClientModule : ClientModuleBase, IClientCommand
    {
        #region Внедрение элементов к дереву видов представлений
        public override void InitializeModule(BaseCollection commands, Hashtable features)
        {
            if (commands.BaseCommon.CommandsList == null || commands.BaseCommon.CommandsList.Length < 1)
            {
                commands.BaseCommon.CommandsList = CommandsList.IEMK.SetApprove;
            }
        }
        #endregion
    }
}
