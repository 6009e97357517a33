/*
 * Stores a returned, signed act confirmation in one prepare step. It detects the content and its
 * CMS signatures, then finds type 1 signed messages for the schet whose MO ID equals the import's
 * outer ID. It saves a new type 1 message, linked to the first found act, holding the file and one
 * SIGNER per certificate. It then deletes an earlier message that held a file of the same name.
 * Nothing is written to processOutput and false is returned.
 */
using GEst.Common;
using System;
using System.Collections.Generic;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
using GEst.Expression;
using IXRARIX.Entities;
using IXRARIX.Entities.Processes;
using RaldaVia.Common;
using RaldaVia.Entities;
using RaldaVia.Extensions.BaseObject;

namespace IXRARIX.Server.Handlers.ImportDataHandlers;

internal class SignatureReturnedActProcessHandler : ImportDataHandler
{
    public override List<ProcessKey> GetProcessKeys()
    {
        List<ProcessKey> result = base.GetProcessKeys();
        result.Add(new ProcessKey("SignatureReturnedAct", "IES.PROCESS_IMPORT_OBJECT"));
        return result;
    }

    internal override bool ImportPrepare(Process process, ProcessOutput processOutput, LOAD_HISTORY lh)
    {
        PROCESS_IMPORT_OBJECT pio = (PROCESS_IMPORT_OBJECT)process.Object;

        List<SignedCms> signedFiles;
        //Распознаем контент и вычленяем подписи
        var messageContent = DataLoadUtils.ContentDetect(pio, out signedFiles);
        //Запрос подписанных сообщений типа 1
        Query query = new Query("IES.SIGNED_MESSAGE");
        Criteria criteria = new Criteria();
        criteria.Add(new Criterion(new Path(SIGNED_MESSAGE.sipSchetAct, SCHET_ACT.sipSchet, SCHET.siaSchetMOID), new ConstOperand(pio.OuterID.Value)));
        criteria.Add(new Criterion(new Path(SIGNED_MESSAGE.sichMessagetype),
            new ConstOperand(1)));
        query.Condition = criteria;

        query.ReturnAttributes.Add(new Path(SIGNED_MESSAGE.sicSignedActFiles, FILE.siaName));
        query.ReturnAttributes.Add(new Path(SIGNED_MESSAGE.sipSchetAct));

        QueryResult queryResult = query.Run();

        SIGNED_MESSAGE message = null;
        SCHET_ACT schetAct = null;
        // schetAct comes from the first message. The break leaves only the inner loop, so a later
        // message with a matching file name replaces an earlier match.
        foreach (SIGNED_MESSAGE msg in queryResult)
        {
            if (schetAct == null)
                schetAct = msg.SchetAct;
            foreach (SIGNED_ACT_FILE file in msg.SignedActFiles)
                if (file.Name.Value == pio.Filename.Value)
                {
                    message = msg.GetTheSame();
                    break;
                }
        }
        //Сохраняем подтверждение
        SIGNED_MESSAGE confirmationMessage = (SIGNED_MESSAGE)SIGNED_MESSAGE.GetInstance("IES.SIGNED_MESSAGE", true);
        confirmationMessage.DateCreation.Value = LocalConfiguration.GetDateTime();
        confirmationMessage.DateSend.Value = LocalConfiguration.GetDateTime();
        confirmationMessage.Messagetype.Value = 1;
        if (schetAct != null)
            confirmationMessage.SchetAct = schetAct.GetTheSame();

        SIGNED_ACT_FILE signedFile = (SIGNED_ACT_FILE)confirmationMessage.SignedActFiles.AddNewChild();
        signedFile.SetContent(messageContent);
        signedFile.Name.Value = pio.Filename.Value;
        foreach (SignedCms sign in signedFiles)
        {
            // Every certificate of every signature becomes its own SIGNER row.
            foreach (X509Certificate2 signature in sign.Certificates)
            {
                SIGNER signer = (SIGNER)signedFile.Signers.AddNewChild();
                DataLoadUtils.ParseSignSertificate(signature, signer);
            }
        }
        // The confirmation is saved before the old message is deleted, so if saving throws the old
        // one remains.
        confirmationMessage.Save();

        //При необходимости, удаление старого подтверждения
        if (message != null)
            message.Delete();
        return false;
    }

    public SignatureReturnedActProcessHandler()
    {
    }
}
