/*
 * Declares a loader for the IES.USERS entity that is flagged to load at startup. Its query adds
 * every attribute of each user's worker and branch, of the branch's company, and of all branches
 * belonging to that company.
 */
using AccountsModel;
using AttributeModel;
using GEst.Expression;
using IXRARIX.Entities;

namespace Accounts
{
    public class UsersLoader : UsersHolder
    {
        public UsersLoader()
        {
            EntityName = "IES.USERS";
            LoadAtStartup = true;
        }

        protected override AttributeList BuildQuery()
        {
            AttributeList attributes = CreateDefaultAttributes();
            attributes.Add(new Path(USERS.sipWorker, ExpressionRoot.PathSegment.AllAttributes));
            attributes.Add(new Path(USERS.sipBranch, ExpressionRoot.PathSegment.AllAttributes));
            attributes.Add(new Path(USERS.sipBranch, BRANCH.sipCompany, ExpressionRoot.PathSegment.AllAttributes));
            // The longest path walks from the user through the branch and its company back out to
            // that company's whole branch list.
            attributes.Add(new Path(USERS.sipBranch, BRANCH.sipCompany, COMPANY.sicBranchs, ExpressionRoot.PathSegment.AllAttributes));
            return attributes;
        }
    }
}
