/*
 * Plain parameter classes that only hold values, with no validation or logic.
 */
using System;
using RaldaVia.WebApi.API.Models;

namespace IXRARIX.Server.API.Models
{
    public class ExpertiseParams
    {
        public Guid id { get; set; }
        public Field[] parameters { get; set; }
        public bool andMode { get; set; }
        public string redirect { get; set; }
    }

    public class OpenOrCloseParams
    {
        public Guid id { get; set; }
        /// <summary>
        /// This is non-nullable, so if it is never set it stays DateTime.MinValue.
        /// </summary>
        public DateTime dateClose { get; set; }
    }
}
