/*
 * Caches MES_PRICE entities under a string key joined from the service template code, patient,
 * visit date and medical service title, and maps its columns by reusing the medical service
 * manager's caption columns.
 */
using IXRARIX.Entities;
using System;
using RaldaVia.SDProcessing;
using IXRARIX;

#pragma warning disable CS1591
namespace App.Pricing
{
    public class PriceCache : CachedEntityManager<string, MES_PRICE>
    {
        public PriceCache()
        {
            applicationCode = "IES.MES_PRICE";
            dwz = this;
        }
        protected override RaldaVia.SDProcessing.SDCaption BuildMapping()
        {
            SDCaption caption = base.BuildMapping ();
            caption.ThisSuperColumns = __mi_MEDSERVICE_manager.CaptionColumns;
            return caption;
        }

        protected override string GetCacheKey(MES_PRICE item)
        {
            // When MEDSERVICE is null the last segment is empty, so the key ends with a hyphen.
            return String.Format("{0}-{1}-{2}-{3}", item.SERVICETEMPLATE.CHAR_CD, item.PATIENTN.FIRSTN, ObjectManager.StringFromDateTime(item.VISIT.VISITIN), item.MEDSERVICE?.TITLE);
        }

    }
}
