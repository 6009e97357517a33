using System;
using GEst.Common;
using WELTELIN.Entities;
using Xunit;

namespace Tests.WeltelinEntities
{
	public class WeltelinEntitiesTests
	{
		[Fact]
		public void NewGarVersionIsNotLoadedYet()
		{
			GAR_VERSION version = GAR_VERSION.GetInstance(true, new Apartment());

			Assert.False(version.GarLoaded.IsNull);
			Assert.False(version.GarLoaded.Value);
			Assert.NotEqual(Guid.Empty, version.GarVersionID.Value);
			Assert.Equal(GAR_VERSION.aGarVersionID, version.Description.PrimaryKey.Name);
		}

		[Fact]
		public void SteadOpensByEntityNameAndLinksItsNormDoc()
		{
			var apartment = new Apartment();
			SteadEntity stead = SteadEntity.Open(true, apartment);
			NORMDOC doc = NORMDOC.GetInstance(true, apartment);

			stead.NormDoc = doc;
			stead.CadNum.Value = "50:21:0000000:1";

			Assert.Same(stead, SteadEntity.OpenFrom(stead.SteadId.Value, apartment));
			Assert.Same(doc, stead.NormDoc);
			Assert.Equal("50:21:0000000:1", stead.CadNum.Value);
		}
	}
}
