/*
 * Maps the user entity to a system table and declares the field combinations that identify a user
 * uniquely, on top of the keys the base map supplies.
 */
using App.Data;
using App.Departments.Fields;
using App.Filtering;
using App.Filtering.Model;
using App.Filtering.Operators;
using App.Messages;
using App.Organizations.Fields;
using App.Users.Fields;
using AppServices;

namespace App.Users.Data
{
    public class UserTableMap : GuidEntityTableMap
    {
        public UserTableMap()
        {
            TableName = "IES.USERS";
            IsSystemTable = true;
        }

        protected override MessageList GetUniqueKeys()
        {
            // Starting from the base list keeps the inherited keys, so the groups below add to
            // them rather than replace them.
            var list = base.GetUniqueKeys();
            ConditionGroups.Add(list, new ConditionGroup(new Condition[] { UserFields.UserId, CompareOperator.Equal }));
            ConditionGroups.Add(list, new ConditionGroup(new Condition[] { UserFields.Login, CompareOperator.Equal }));

            // Each group lists its fields and then the equality operator; here login is paired
            // with department, then widened with organization below.
            ConditionGroups.Add(list, new ConditionGroup(new Condition[] { UserFields.Login, DepartmentFields.DepartmentId, CompareOperator.Equal }));

            ConditionGroups.Add(list, new ConditionGroup(new Condition[] { UserFields.Login, DepartmentFields.DepartmentId, OrganizationFields.OrganizationId, CompareOperator.Equal }));

            return list;
        }
    }
}
