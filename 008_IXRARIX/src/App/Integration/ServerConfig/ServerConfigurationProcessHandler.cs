/*
 * Two process keys are dispatched here, and numbers are generated through a stored procedure.
 * GetRequiredServices adds one service id to the base list, and Initialize resolves fua from the
 * server config with that same id; GetPlanSectionPeriodType later reads its configuration from
 * fua. The dispatch override meets GenerateNumberProcess with a single azy call. It answers
 * ServerConfigurationProcess requests with a date-time value, the plan section period type or a
 * string from byt.nux. GenerateNumber runs sp_GenerateNumber in a transaction and writes its
 * integer return value as output.
 */
using System.Collections.Generic;

namespace App.Integration.ServerConfig;

partial class ServerConfigurationProcessHandler : __n583e6638273a671f8b0ee269.ProcessHandlerBase
{
    /// <summary>
    /// Assigns fub once per type from IES and ServerConfigurationHandler.
    /// </summary>
    static ServerConfigurationProcessHandler()
    {
        fub = new("IES", "ServerConfigurationHandler");
    }

    public override IList<__n8dca45fe5ae0a1fd65b86d40.ProcessHandlerId> GetRequiredServices()
    {
        IList<__n8dca45fe5ae0a1fd65b86d40.ProcessHandlerId> result = BusinessRules.cvj.a0fc920e684c4a39b8f168a258353ba5(this);
        result.Add(b5122870096340b49fcb14202f2e39b0.a69efb5e5c5f4c5781ff36b131912046.b992d43be2c449f8b0381227537562b0);
        return result;
    }

    public override void Initialize(d38c55992048430fa29ed9910030f20f.__nea7f4403a6fe1f91a31fd1d0 iesServerConfig)
    {
        BusinessRules.cvk.pzb(this, iesServerConfig);

        // Runs after cvk.pzb on the same config, and the id passed must be the one
        // GetRequiredServices lists, because fua is later asked for that configuration type.
        this.fua = BusinessRules.cvm.pzf(BusinessRules.cvl.pzd(iesServerConfig), b5122870096340b49fcb14202f2e39b0.a69efb5e5c5f4c5781ff36b131912046.b992d43be2c449f8b0381227537562b0);
    }

    public override List<b24dcb7dd0ce4e85b3d7e331d2d64ffb.__nbf604babbaa4f758a966f9dd> GetProcessDefinitions() => new()
    {
        new(key: "ServerConfigurationProcess", resultTypeName: null),
        new("GenerateNumberProcess", null)
    };

    public override void __nabf68dd802c9a820febda9e1(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput processOutput)
    {
        var processHandlerKey = BusinessRules.bab.lml(process);
        if (BusinessRules.wu.f1abd2bdca8b4f1aac356deb34df7685(processHandlerKey, "GenerateNumberProcess"))
        {
            BusinessRules.azy.b12779c5dedd4127adb85b41d8e4149d(process, true);
            return;
        }

        // Any key other than the two defined returns with nothing written to the output.
        if (!BusinessRules.wu.f1abd2bdca8b4f1aac356deb34df7685(processHandlerKey, "ServerConfigurationProcess"))
            return;

        // as string yields null when the process value is not a string.
        string requestedProcessKey = BusinessRules.baa.lmi(process) as string;

        // This value is computed for every request, including the two named keys below that return
        // something else.
        var str = BusinessRules.byt.nux(BusinessRules.bys.nuv(), requestedProcessKey);

        if (BusinessRules.wu.f1abd2bdca8b4f1aac356deb34df7685(requestedProcessKey, "GetDateTime"))
        {
            BusinessRules.bde.lyi(processOutput, process, BusinessRules.wy.e7d2a5e372144aa1bee19380a16b45a7());
            return;
        }

        if (BusinessRules.wu.f1abd2bdca8b4f1aac356deb34df7685(requestedProcessKey, "GetPlanSectionPeriodType"))
        {
            var PlanSectionPeriodTypeConfig = this.fua.e98f72eae167450da040b63b18185f82<b5122870096340b49fcb14202f2e39b0.a69efb5e5c5f4c5781ff36b131912046>();
            BusinessRules.bde.lyi(processOutput, process, BusinessRules.dfb.qte(PlanSectionPeriodTypeConfig));
            return;
        }

        BusinessRules.bde.lyi(processOutput, process, str);
    }

    public override void GenerateNumber(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput processOutput)
    {
        var processHandlerKey = BusinessRules.bab.lml(process);
        if (BusinessRules.wu.f1abd2bdca8b4f1aac356deb34df7685(processHandlerKey, "GenerateNumberProcess"))
        {
            // EntityID and NumberName are cast directly, so a missing EntityID throws on unboxing;
            // Count stays an object so that it can be absent.
            int entityId = (int)BusinessRules.azz.d1a429109f9d4540b7435e65f1612d0a(process, "EntityID");
            string numberName = (string)BusinessRules.azz.d1a429109f9d4540b7435e65f1612d0a(process, "NumberName");
            object count = BusinessRules.azz.d1a429109f9d4540b7435e65f1612d0a(process, "Count");

            System.Threading.CancellationToken token = default;
            // The default token cannot be cancelled. It goes by ref to cuk.pxc, which yields the
            // transaction, and the same token is passed to the execute call.
            System.Data.IDbTransaction transaction = BusinessRules.cuk.pxc(ref token);
            // The using declaration disposes the command when the method returns.
            using var cdGeneric = BusinessRules.bhg.min(BusinessRules.bhf.mil());
            BusinessRules.bhj.miu(cdGeneric, BusinessRules.cat.nzg(transaction));
            BusinessRules.cas.nze(cdGeneric, transaction);

            BusinessRules.bhn.ebaee0bce271445c87242b382c362f64(cdGeneric, "sp_GenerateNumber");
            BusinessRules.bhk.ba022ee5626442ffb1e19ceff38cbeac(cdGeneric, System.Data.CommandType.StoredProcedure);

            BusinessRules.bhq.ee3cdb3578b44329a07140ddc03475f3(BusinessRules.bho.mjc(cdGeneric), BusinessRules.bhp.mje(BusinessRules.bhf.mil(), "EntityID", entityId));
            BusinessRules.bhq.ee3cdb3578b44329a07140ddc03475f3(BusinessRules.bho.mjc(cdGeneric), BusinessRules.bhp.mje(BusinessRules.bhf.mil(), "NumberName", numberName));

            // The count parameter is added only when Count was supplied, and unlike the others its
            // name is lower-case.
            if (count != null)
            {
                BusinessRules.bhq.ee3cdb3578b44329a07140ddc03475f3(BusinessRules.bho.mjc(cdGeneric), BusinessRules.bhp.mje(BusinessRules.bhf.mil(), "count", (int)count));
            }
            // Result is registered as the procedure's return value, the execute call asks for that
            // value, and it is cast to int.
            var param = BusinessRules.bhp.mje(BusinessRules.bhf.mil(), "Result", null);
            BusinessRules.cpa.plu(param, System.Data.ParameterDirection.ReturnValue);
            BusinessRules.bhq.ee3cdb3578b44329a07140ddc03475f3(BusinessRules.bho.mjc(cdGeneric), param);

            var result = (int)BusinessRules.bhs.mji(cdGeneric, __nf472a9ca728490e2082e7ef3.dd4cadfa910a4b818d25a6039269b987.ReturnValue, token, null);

            // A value of -1 triggers btv.nix with an empty string, but the value is still written
            // to the output afterwards.
            if (result == -1)
            {
                BusinessRules.btv.nix(process, "");
            }

            BusinessRules.bde.lyi(processOutput, process, result);
        }
    }
}
