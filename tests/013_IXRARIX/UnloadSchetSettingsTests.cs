using System;
using System.Collections.Generic;
using System.IO;
using GEst.Expression;
using IXRARIX.Entities;
using IXRARIX.Entities.ViewModels.UnloadSchet;
using Xunit;

namespace Tests.IesEntities
{
	public class UnloadSchetSettingsTests
	{
		// The invoices' unload settings as the client keeps them: written and read back field by field, the type and
		// the folder (not written) from the defaults.
		[Fact]
		public void SettingsReadBackKeepPeriodRecipientsExpressionsAndParameters()
		{
			var settings = new UnloadSchetSettings { DateBegin = new DateTime(2026, 3, 1), DateEnd = new DateTime(2026, 3, 31), IsSMO = true };
			settings.FileNameMoLexemString = "FILENAME";
			settings.Parameters = new Dictionary<string, ILexem> { { "Год", new ConstOperand(2026) } };
			var stream = new MemoryStream();
			settings.WriteToStream(new BinaryWriter(stream));
			stream.Position = 0;

			var read = new UnloadSchetSettings(new BinaryReader(stream));

			Assert.Equal((new DateTime(2026, 3, 1), new DateTime(2026, 3, 31)), (read.DateBegin, read.DateEnd));
			Assert.Equal((true, false), (read.IsSMO, read.IsMO));
			Assert.Equal(("FILENAME", null, null), (read.FileNameMoLexemString, read.FileNameSmoLexemString, read.FilterString));
			Assert.Equal(2026, read.Parameters["Год"].Evaluate(null));
			Assert.Equal(OMS_SCHET._Entity, read.SchetType.Entity);
			Assert.Equal(stream.Length, stream.Position);
		}

		[Fact]
		public void TheMoFlagUnloadsTheInvoicesOfMedicalOrganizations()
		{
			var settings = new UnloadSchetSettings { UnloadType = UnloadType.Mo };
			Assert.Equal((true, false), (settings.IsMO, settings.IsSMO));
		}
	}
}
