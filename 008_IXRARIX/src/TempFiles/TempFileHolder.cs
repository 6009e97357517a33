using RaldaVia.Common.Logging;
using System;
using System.Collections.Generic;

namespace TempFiles
{
    internal partial class TempFileHolder : d3100d5f5f56426fb29078b1a2f9d349.HolderBase
    {
        public TempFileHolder()
        {
            Services2.dob.ea26b47ae1264dada7747f8bd492a0ea(this, @"Холдер временных файлов");
            instance = this;
        }

        public override void HandleTempFileLoad(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput processOutput)
        {
            if (Services2.xd.hlt(Services2.bak.b291177c956c4c5192cc2ae5c2f923f4(process), @"TempFileLoadProcess"))
            {
                // The process payload is either raw bytes or a source path; a value of any other
                // type leaves both variables null.
                byte[] data = Services2.baj.lnu(process) as byte[];
                string sourcePath = Services2.baj.lnu(process) as string;

                // The same xb.hle test on sourcePath picks the branch below. When it holds, the
                // bytes branch runs, and this guard makes sure data is not null there.
                if (data == null && Services2.xb.hle(sourcePath))
                {
                    throw new Exception("Неверный тип данных");
                }

                // The target path is taken before either branch, so bytes and copied files land in
                // the same kind of location and are reported the same way.
                string filePath = Services2.dhs.qxt(this);

                if (Services2.xb.hle(sourcePath))
                {
                    Services2.cbt.oby(filePath, data);
                }
                else
                {
                    Services2.FileWriter.dba3f495f24a40aeb5b44ab25d238e3f(sourcePath, filePath);
                }

                Services2.bdn.lzo(processOutput, process, filePath);
            }
        }

        public override List<ProcessModel.ProcessDescriptor> GetOperationDescriptors()
        {
            // This name must match the string checked in HandleTempFileLoad, or loads are never
            // handled.
            return new List<ProcessModel.ProcessDescriptor> {
                new ProcessModel.ProcessDescriptor("TempFileLoadProcess", null)
                };
        }

        public string CreateTempFolder()
        {
            try
            {
                string folderPath = Services2.FileNameBuilder.c743b29111f44f10a0aaf2e5ece1eebd(rootFolderPath, Services2.xg.bcfaddd8aa30448fbc8d549cb42f43fa("{0}", (object)Services2.yq.hry()));
                Services2.bya.ntu(folderPath);
                return folderPath;
            }
            catch (Exception ex)
            {
                // The failure is logged here and then raised to the caller as a new exception.
                Services2.aaq.hyv(Services2.xg.bcfaddd8aa30448fbc8d549cb42f43fa("Ошибка при создании временной папки: {0}", ex), Services2.dqr.rra(Services2.awl.kzm(this)).__n28bddf6998200aa34aca2aa7, LogLevel.Error);
                throw new Exception(Services2.tt.be44f80f01f44eefbc57252e9d635264(ex));
            }
        }

        public string CreateTempFilePath()
        {
            // The second awg call sits in finally, so the pair stays balanced even when preparing
            // the root folder throws.
            Services2.awg.fc3385a37a9c4a36a2393ca3848651ab(this);

            try
            {
                // The root folder is ensured on every call because CleanupTempFolder removes it.
                Services2.bya.ntu(rootFolderPath);
                return Services2.FileNameBuilder.c743b29111f44f10a0aaf2e5ece1eebd(rootFolderPath, Services2.xg.bcfaddd8aa30448fbc8d549cb42f43fa("{0}.TMP", (object)Services2.yq.hry()));
            }
            finally
            {
                Services2.awg.cfe98d4492304fdea1b6b4a2664f43d2(this);
            }
        }

        protected override void RestoreState(Dictionary<string, object> config)
        {
            Services2.doh.e4d9ef3e66074546a6fa17990210daa4(this, config);

            try
            {
                if (Services2.xb.hle(rootFolderPath))
                {
                    rootFolderPath = Services2.duv.a8e9c452f9884018a432e716dbc1ae58(this, @"TempFolderPath") ?? Services2.FileNameBuilder.c743b29111f44f10a0aaf2e5ece1eebd(Services2.xj.hnn(), @"TempFolder");
                }

                // An existing root folder is removed before being created again, so files left
                // from a previous run do not survive a restore.
                if (Services2.xb.hli(rootFolderPath))
                {
                    Services2.dtk.rxr(rootFolderPath, true);
                }

                Services2.bya.ntu(rootFolderPath);
            }
            catch (Exception ex)
            {
                Services2.aaq.hyv(Services2.xg.bcfaddd8aa30448fbc8d549cb42f43fa("Ошибка при создании корневой временной папки: {0}", ex), Services2.dqr.rra(Services2.awl.kzm(this)).__n28bddf6998200aa34aca2aa7, LogLevel.Error);
            }
        }

        protected override void CleanupTempFolder()
        {
            try
            {
                if (Services2.xb.hli(rootFolderPath))
                {
                    Services2.dtk.rxr(rootFolderPath, true);
                }
            }
            catch (Exception ex)
            {
                Services2.aaq.hyv(Services2.xg.bcfaddd8aa30448fbc8d549cb42f43fa("Ошибка при удалении корневой временной папки: {0}", ex), Services2.dqr.rra(Services2.awl.kzm(this)).__n28bddf6998200aa34aca2aa7, LogLevel.Error);
            }

            // The path is cleared even when deletion failed, so the next RestoreState looks the
            // path up again.
            rootFolderPath = null;
        }
    }
}
