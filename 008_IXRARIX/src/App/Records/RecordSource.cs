namespace App.Records {
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Collections;


    class RecordSource : global::RecordProvider
    {
        protected override global::System.Collections.Generic.IEnumerable<global::IRecordItem> GetRecords()
        {
            global::Record record = (((global::AppContext.Sessions.GetCurrent() != null) && ((global::AppContext.Users.GetUser(global::AppContext.Sessions.GetCurrent()) != null))) ? (((global::IRecordMap<string, global::Record>)global::RecordRegistry.Instance.Records).Get(global::AppContext.Keys.GetKey(global::AppContext.Organizations.GetOrganization(global::AppContext.Users.GetUser(global::AppContext.Sessions.GetCurrent()))).ToString())) : null);
            if ((record != null))
            {
                return global::System.Linq.Enumerable.Cast<global::IRecordItem>(((global::System.Collections.IEnumerable)(global::AppContext.Items.GetItems(record))));
            }

            return ((global::System.Collections.Generic.IEnumerable<global::IRecordItem>)(null));
        }
    }
}
