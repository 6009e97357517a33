/*
 * Adds to the inherited report-menu entry a reference to a report unload and a computed role list
 * taken from that unload. CalculateAttribute fills the cRoles list by testing the unload's
 * concrete kind and copying the roles of the matching report definition; every other attribute
 * goes to the base class. GetReportObjectLexem extends the inherited report-object expression with
 * a path through the ReportUnload reference. Construction and lookup follow the same factory and
 * GetInstance pattern as the other entities.
 */
using System;
using GEst.Common;
using GEst.Common.Collections;
using GEst.Expression;

namespace IXRARIX.Entities
{
    /* Справочник меню для связи базовых объектов с выгрузками регламентных отчетов (ссылка на пакетную выгрузку) */
    [Serializable()]
    public class REPORT_UNLOAD_MENU_ITEM : RaldaVia.Entities.REPORT_MENU_ITEM // Ссылка на пакетную выгрузку отчета
    {
        /* Коды атрибутов сущности */
        public const string pReportUnload = "ReportUnload";

        public const string ObjectDescription = "Ссылка на пакетную выгрузку отчета";
        /// <summary>
        /// Entity name used by both the base constructor and the GetInstance lookups, and also as
        /// the start of the path in GetReportObjectLexem.
        /// </summary>
        public const string _Entity = "IXRARIX.REPORT_UNLOAD_MENU_ITEM";

        public REPORT_UNLOAD_MENU_ITEM()
            : base(_Entity)
        {
        }

        protected REPORT_UNLOAD_MENU_ITEM(string DataName) : base(DataName)
        {
        }

        protected REPORT_UNLOAD_MENU_ITEM(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue) : base(od, apartment, pkValue)
        {
            // Создание экземпляра класса с явным указанием квартиры и извлечением по значению ключа
        }

        protected REPORT_UNLOAD_MENU_ITEM(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
            // Создание экземпляра объекта при десериализации
        }

        protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
        {
            return new REPORT_UNLOAD_MENU_ITEM(od, apartment, pkValue);
        }

        protected override GEst.Common.BaseObject KernelGetObject()
        {
            return new REPORT_UNLOAD_MENU_ITEM(DataName);
        }

        /// <summary>
        /// Built with an explicit constructor, though it is equivalent to the implicit string
        /// conversion.
        /// </summary>
        public static readonly StepString sipReportUnload = new StepString(pReportUnload);

        public REPORT_UNLOAD ReportUnload { get { return (REPORT_UNLOAD)Fields[pReportUnload].Value; } set { Fields[pReportUnload].Value = value; } }

        public static new REPORT_UNLOAD_MENU_ITEM GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
        {
            if (apartment == null)
                return (REPORT_UNLOAD_MENU_ITEM)BaseObject.GetInstance(REPORT_UNLOAD_MENU_ITEM._Entity, isNew);
            else
                return (REPORT_UNLOAD_MENU_ITEM)apartment.GetInstance(REPORT_UNLOAD_MENU_ITEM._Entity, isNew);
        }

        public static REPORT_UNLOAD_MENU_ITEM GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
        {
            if (apartment == null)
                return (REPORT_UNLOAD_MENU_ITEM)BaseObject.GetInstance(REPORT_UNLOAD_MENU_ITEM._Entity, primaryKey);
            else
                return (REPORT_UNLOAD_MENU_ITEM)apartment.GetInstance(REPORT_UNLOAD_MENU_ITEM._Entity, primaryKey);
        }

        /// <summary>
        /// Only step name cRoles is computed here; any other name, including ones this class does
        /// not know, falls through to the base implementation.
        /// </summary>
        protected override void CalculateAttribute(GEst.Common.IObjectField of, GEst.Expression.StepString step)
        {
            switch (step.Name)
            {
                case "cRoles":
                    {
                        // Assumes the cRoles field is a ChildList; any other field class makes
                        // this cast throw InvalidCastException.
                        ChildList result = (ChildList)of;
                        // Read into a local once, so the Fields lookup runs only once. A null
                        // unload matches none of the is tests and leaves the list unchanged, and
                        // the first matching branch wins for any type.
                        REPORT_UNLOAD reportUnload = ReportUnload;
                        if (reportUnload is REPORT_UNLOAD_GENERIC)
                        {
                            // The generic, XML and export branches all take the role from
                            // item.Roles.Object.
                            foreach (RaldaVia.Entities.GENERIC_REPORT_RIGHTS item in ((REPORT_UNLOAD_GENERIC)reportUnload).GenericReportMain.GenericReportRights)
                                result.Add(item.Roles.Object);
                        }
                        else if (reportUnload is REPORT_UNLOAD_XML)
                        {
                            foreach (RaldaVia.Entities.XML_REPORT_ROLE item in ((REPORT_UNLOAD_XML)reportUnload).XmlReport.XmlReportRoles)
                                result.Add(item.Roles.Object);
                        }
                        else if (reportUnload is REPORT_UNLOAD_EXPORT)
                        {
                            foreach (RaldaVia.Entities.EXPORT_DATA_ROLE item in ((REPORT_UNLOAD_EXPORT)reportUnload).ExportData.ExportDataRoles)
                                result.Add(item.Roles.Object);
                        }
                        else if (reportUnload is REPORT_UNLOAD_SIMPLE)
                        {
                            // The simple-report branch differs: it reads RoleID instead of Roles,
                            // from the report's Access collection.
                            foreach (RaldaVia.Entities.ReportRole item in ((REPORT_UNLOAD_SIMPLE)reportUnload).Report.Access)
                                result.Add(item.RoleID.Object);
                        }
                    }
                    // Roles are appended, so the list keeps whatever it held before, and a role
                    // granted by two items is added twice.
                    break;
                default:
                    base.CalculateAttribute(of, step);
                    break;
            }
        }

        /// <summary>
        /// Wraps two entries in IsNull, listing the base lexem first and then a path that starts at
        /// this entity via StepAs and steps through ReportUnload.
        /// </summary>
        public override Lexem GetReportObjectLexem()
        {
            return new IsNull(new LexemList(base.GetReportObjectLexem(), new Path(new StepAs(_Entity), sipReportUnload)));
        }
    }
}
