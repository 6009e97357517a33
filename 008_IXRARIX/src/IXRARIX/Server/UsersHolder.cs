/*
 * Binds the shared users holder to the 'IES.USERS' entity with temp table mode on. It also widens
 * the attributes it loads, so each user arrives with its worker, its branch, the branch's company,
 * that company's settings and the company's list of branches.
 */
using GEst;
using GEst.Server;
using RaldaVia.Common;
using RaldaVia.Entities;
using IXRARIX.Entities;
using System.Linq;
using GEst.Expression;
using RaldaVia.Common.Logging;
using RaldaVia.Extensions.Lexem;
using RaldaVia.Server;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using GEst.Common.Holders;
using System.Collections.Concurrent;
using GEst.Common;

namespace IXRARIX.Server.Holders
{
	/// <summary>
	/// This holder keeps the users from the 'IES.USERS' table database entity, together with their worker, branch and company data.
	/// </summary>
	public class UsersHolder : GEst.Server.Holders.UsersHolder
	{
		public UsersHolder()
			: base()
		{
			storedEntity = "IES.USERS";
            TempTableMode = true;
		}

		protected override PathsCollection GetRequiredAttributes()
		{
			var ret = base.GetRequiredAttributes();
		    // Each path extends the base set rather than replacing it; Step.All at the end of a
		    // path asks for every attribute of the entity it reaches, while the settings path
		    // loads only that one link.
		    ret.Add(new Path(new ILexem[] {IXRARIX.Entities.USERS.sipWorker, Step.All}));
		    ret.Add(new Path(new ILexem[] {Entities.USERS.sipBranch, Step.All}));
		    ret.Add(new Path(new ILexem[] {Entities.USERS.sipBranch, Entities.BRANCH.sipCompany, Step.All}));
		    ret.Add(new Path(new ILexem[] {Entities.USERS.sipBranch, Entities.BRANCH.sipCompany, 
		        Entities.COMPANY.silCompanySettings}));
		    ret.Add(new Path(new ILexem[] {Entities.USERS.sipBranch, Entities.BRANCH.sipCompany, 
		        Entities.COMPANY.sicBranchs, Step.All}));
			return ret;
		}
	}
}
