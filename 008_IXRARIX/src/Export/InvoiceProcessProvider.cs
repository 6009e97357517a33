/*
 * Overrides GetProcesses to supply a fixed list of six __nbf604babbaa4f758a966f9dd entries, each
 * built from two strings.
 */
using b24dcb7dd0ce4e85b3d7e331d2d64ffb;
using __n583e6638273a671f8b0ee269;
using System.Collections.Generic;

namespace Export
{
    class InvoiceProcessProvider : Hl7ProcessBase
    {
        public override List<__nbf604babbaa4f758a966f9dd> GetProcesses()
        {
            // A new list is built on every call, so changing one returned list does not affect
            // later calls; "CreateMtrSchetOutProcess" pairs with two second strings, and
            // "IES.MTR_SCHET_OUT" with three first strings.
            return new List<__nbf604babbaa4f758a966f9dd> { new __nbf604babbaa4f758a966f9dd("CreateMtrSchetOutProcess", "IES.MTR_SCHET_LPU"), new __nbf604babbaa4f758a966f9dd("CreateMtrSchetOutProcess", "IES.MEDICAL_ACT"), new __nbf604babbaa4f758a966f9dd("CreateMtrSchetOutFileProcess", "IES.MTR_SCHET_OUT"), new __nbf604babbaa4f758a966f9dd("CreateMtrSchetOutCorrectProcess", "IES.MTR_SCHET_OUT"), new __nbf604babbaa4f758a966f9dd("CreateCanCreateCorrectProcess", "IES.MTR_SCHET_OUT"), new __nbf604babbaa4f758a966f9dd("SetZapOKATOProcess", "IES.OMS_SCHET_ZAP") };
        }
    }
}
