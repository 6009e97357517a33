/*
 * Builds a new ActGroup from a source ActGroup for a billing period and returns it. The new group
 * and every entry made from the source are handed to the given process through
 * d3b5038a38864004850c1108a5254294.iuk. Reference fields are read from source one by one: each is
 * passed through akv.iwo when present, left null when not, and stored on target. Scalar fields are
 * copied only when a check on the source value passes. The recalculate flag chooses between
 * rebuilding a set of amounts on target from zero and copying them from source. Last, the source's
 * service lines and case data, with each case data's nested entries, become new entries attached
 * to target.
 */
using System.Collections.Generic;

namespace Billing3
{
	internal class InvoiceExporter : __nac0c8045707501c2acac156f.__n59f5df3adaaa49846cabfd23
	{
		/// <summary>
		/// The order of steps matters: target is obtained and handed to process before any field is
		/// set, and nested entries are attached only after target's own fields are filled. The
		/// recalculate flag defaults to false, which copies amounts from source.
		/// </summary>
		public static ActGroup MapCase(BillingPeriod period, RaldaVia.Common.Process process, ActGroup source, bool recalculate = false)
		{
			// Target is obtained from period with a fixed key and the flag true. The cast to
			// ActGroup throws InvalidCastException if another type comes back, and it does so
			// before anything reaches process.
			ActGroup target = (ActGroup)AppServices.akg.f623d0d100ee496ba5c04f5044c1d3cd(period, "IES.SCHET_SLUCH_ACCOMPLISHED", true);
			// Target goes to process at once through ake.dc685c91bda34b10a3ab01e0caaf8b72. The
			// same iuk call is made for every entry created further down.
			AppServices.d3b5038a38864004850c1108a5254294.iuk(process, AppServices.ake.dc685c91bda34b10a3ab01e0caaf8b72(target));
			// Unlike the later scalar fields, this one is copied with no guard, so it is written
			// whatever the source value is.
			AppServices.wy.fzb(AppServices.alq.f377d181821d4dc9884c13db38b6bbd8(target), AppServices.d99e5ba7fee04794b6e1cb35949d117b.gcc(AppServices.alq.f377d181821d4dc9884c13db38b6bbd8(source)));

			// Every reference block below has the same shape: a null source value stays null on
			// target, otherwise akv.iwo's result is stored. The cast at the setter throws
			// InvalidCastException if iwo returns an ActEntry of another type.
			LinkedItem linkedItem = AppServices.aqk.jtx(source);
			ActEntry linkedCopy;
			if (linkedItem is null)
			{
				linkedCopy = null;
			}
			else
			{
				linkedCopy = AppServices.akv.iwo(linkedItem);
			}
			AppServices.e2112c63fca54f768f01258a81635783.jtz(target, (LinkedItem)linkedCopy);

			ServiceCode serviceCode = AppServices.e4d9e05430e64f9d85a9b98588cf072a.fa45818e06cc41789a88951c918c8294(source);
			ActEntry serviceCodeCopy;
			if (serviceCode is null)
			{
				serviceCodeCopy = null;
			}
			else
			{
				serviceCodeCopy = AppServices.akv.iwo(serviceCode);
			}
			AppServices.aql.juc(target, (ServiceCode)serviceCodeCopy);

			ProcedureCode procedureCode = AppServices.c1573319ced54bd9ac386e8c5c9c21e2.b12e81cb311b4aa58991e0433903a12c(source);
			ActEntry procedureCodeCopy;
			if (procedureCode is null)
			{
				procedureCodeCopy = null;
			}
			else
			{
				procedureCodeCopy = AppServices.akv.iwo(procedureCode);
			}
			AppServices.aqm.ecc45208480d40739ae5135316a1688c(target, (ProcedureCode)procedureCodeCopy);

			DoctorRef doctor = AppServices.apy.jsp(source);
			ActEntry doctorCopy;
			if (doctor is null)
			{
				doctorCopy = null;
			}
			else
			{
				doctorCopy = AppServices.akv.iwo(doctor);
			}
			AppServices.aqn.juh(target, (DoctorRef)doctorCopy);

			// Scalar fields are copied only when the check on the source value passes. A field
			// that fails it keeps whatever target had after it was obtained.
			if (!AppServices.xj.gav(AppServices.be1790b3edd84335b6a858ca1829bda3.jsl(source)))
			{
				AppServices.xa.ad71d81a96cb4fa7868003a2114ae6fe(AppServices.be1790b3edd84335b6a858ca1829bda3.jsl(target), AppServices.xk.gbb(AppServices.be1790b3edd84335b6a858ca1829bda3.jsl(source)));
			}
			if (!AppServices.xj.gav(AppServices.aqo.b703e76e66ac4ec2adb17e0118e10379(source)))
			{
				AppServices.akp.e116d36c371642988e9afaa9be38c77f(AppServices.aqo.b703e76e66ac4ec2adb17e0118e10379(target), AppServices.xt.gel(AppServices.aqo.b703e76e66ac4ec2adb17e0118e10379(source)));
			}

			// The second doctor uses the same apy service as the first doctor but a different
			// getter and setter. The two slots are filled independently, so a null in one leaves
			// the other as set above.
			DoctorRef secondDoctor = AppServices.apy.e8a5b6b121ff4d93ad678c56165a67ff(source);
			ActEntry secondDoctorCopy;
			if (secondDoctor is null)
			{
				secondDoctorCopy = null;
			}
			else
			{
				secondDoctorCopy = AppServices.akv.iwo(secondDoctor);
			}
			AppServices.aqn.efd078c45dc24a7387bcc81d27f64d08(target, (DoctorRef)secondDoctorCopy);

			if (!AppServices.xj.gav(AppServices.be1790b3edd84335b6a858ca1829bda3.jsm(source)))
			{
				AppServices.xa.ad71d81a96cb4fa7868003a2114ae6fe(AppServices.be1790b3edd84335b6a858ca1829bda3.jsm(target), AppServices.xk.gbb(AppServices.be1790b3edd84335b6a858ca1829bda3.jsm(source)));
			}
			if (!AppServices.xj.gav(AppServices.be1790b3edd84335b6a858ca1829bda3.jsk(source)))
			{
				AppServices.xa.ad71d81a96cb4fa7868003a2114ae6fe(AppServices.be1790b3edd84335b6a858ca1829bda3.jsk(target), AppServices.xk.gbb(AppServices.be1790b3edd84335b6a858ca1829bda3.jsk(source)));
			}
			if (!AppServices.xj.gav(AppServices.aqo.juo(source)))
			{
				AppServices.akp.e116d36c371642988e9afaa9be38c77f(AppServices.aqo.juo(target), AppServices.xt.gel(AppServices.aqo.juo(source)));
			}
			if (!AppServices.xj.gav(AppServices.aqo.jup(source)))
			{
				AppServices.akp.e116d36c371642988e9afaa9be38c77f(AppServices.aqo.jup(target), AppServices.xt.gel(AppServices.aqo.jup(source)));
			}

			IssueRef issue = AppServices.f24c606e81a64a92be01a390fff91c7e.jut(source);
			ActEntry issueCopy;
			if (issue is null)
			{
				issueCopy = null;
			}
			else
			{
				issueCopy = AppServices.akv.iwo(issue);
			}
			AppServices.aqp.juv(target, (IssueRef)issueCopy);

			OrganizationRef organization = AppServices.baa9e2fbed714702b70c57a4d927d311.jux(source);
			ActEntry organizationCopy;
			if (organization is null)
			{
				organizationCopy = null;
			}
			else
			{
				organizationCopy = AppServices.akv.iwo(organization);
			}
			AppServices.aqq.e1f21f697d9d4723a18c8d6f88378fa5(target, (OrganizationRef)organizationCopy);

			if (!AppServices.xj.gav(AppServices.alq.d64b82e412774cd89dbd7b429b39d01e(source)))
			{
				AppServices.wy.fzb(AppServices.alq.d64b82e412774cd89dbd7b429b39d01e(target), AppServices.d99e5ba7fee04794b6e1cb35949d117b.gcc(AppServices.alq.d64b82e412774cd89dbd7b429b39d01e(source)));
			}
			if (!AppServices.xj.gav(AppServices.aqo.c5ce3b57c05a440283abc05eade928a1(source)))
			{
				AppServices.akp.e116d36c371642988e9afaa9be38c77f(AppServices.aqo.c5ce3b57c05a440283abc05eade928a1(target), AppServices.xt.gel(AppServices.aqo.c5ce3b57c05a440283abc05eade928a1(source)));
			}
			if (!AppServices.xj.gav(AppServices.aqo.juq(source)))
			{
				AppServices.akp.e116d36c371642988e9afaa9be38c77f(AppServices.aqo.juq(target), AppServices.xt.gel(AppServices.aqo.juq(source)));
			}
			if (!AppServices.xj.gav(AppServices.aqo.jur(source)))
			{
				AppServices.akp.e116d36c371642988e9afaa9be38c77f(AppServices.aqo.jur(target), AppServices.xt.gel(AppServices.aqo.jur(source)));
			}

			// With recalculate set, two amounts on target are reset to zero and the value at
			// aa16edc773fc434899d7abd0c3b2c608.e9443802743247998c78d7c82c267b3f is set to 2
			// whatever source holds. Then up to three source amounts are each combined into the
			// first amount.
			if (recalculate)
			{
				// Zeroing must come first. Each block below reads the current first amount from
				// target and combines it through ald.iyr, so a non-zero start would be carried
				// into the result.
				AppServices.eab4f40442ee4296a87403b0d07d75dd.ivf(AppServices.c858ae4138d04e3bbe19ef1b2862ffb7.d6873c4793de4f229dfc8a0f32c778b2(target), decimal.Zero);
				AppServices.eab4f40442ee4296a87403b0d07d75dd.ivf(AppServices.c858ae4138d04e3bbe19ef1b2862ffb7.iyi(target), decimal.Zero);
				AppServices.abj.gxl(AppServices.aa16edc773fc434899d7abd0c3b2c608.e9443802743247998c78d7c82c267b3f(target), 2);
				// Example: if only the iyj and e5b8ba7e4050408ea81fe9f472b08261 source amounts
				// pass their checks, the first amount becomes ald.iyr(ald.iyr(0, iyj), e5b8…).
				// Those two target amounts then equal their source values, and the
				// be260c0bcdf74cd587934645967a1b45 amount keeps what target had.
				if (!AppServices.xj.gav(AppServices.c858ae4138d04e3bbe19ef1b2862ffb7.iyj(source)))
				{
					// total is fetched from target again in every block, not kept from an earlier
					// one, so each block reads the value the block before it wrote.
					PaymentLine total = AppServices.c858ae4138d04e3bbe19ef1b2862ffb7.d6873c4793de4f229dfc8a0f32c778b2(target);
					AppServices.eab4f40442ee4296a87403b0d07d75dd.ivf(total, AppServices.ald.iyr(AppServices.zv.ff0b28e3a7934218980e052ed48aefd1(total), AppServices.zv.ff0b28e3a7934218980e052ed48aefd1(AppServices.c858ae4138d04e3bbe19ef1b2862ffb7.iyj(source))));
					AppServices.eab4f40442ee4296a87403b0d07d75dd.ivf(AppServices.c858ae4138d04e3bbe19ef1b2862ffb7.iyj(target), AppServices.zv.ff0b28e3a7934218980e052ed48aefd1(AppServices.c858ae4138d04e3bbe19ef1b2862ffb7.iyj(source)));
				}
				if (!AppServices.xj.gav(AppServices.c858ae4138d04e3bbe19ef1b2862ffb7.be260c0bcdf74cd587934645967a1b45(source)))
				{
					PaymentLine total = AppServices.c858ae4138d04e3bbe19ef1b2862ffb7.d6873c4793de4f229dfc8a0f32c778b2(target);
					AppServices.eab4f40442ee4296a87403b0d07d75dd.ivf(total, AppServices.ald.iyr(AppServices.zv.ff0b28e3a7934218980e052ed48aefd1(total), AppServices.zv.ff0b28e3a7934218980e052ed48aefd1(AppServices.c858ae4138d04e3bbe19ef1b2862ffb7.be260c0bcdf74cd587934645967a1b45(source))));
					AppServices.eab4f40442ee4296a87403b0d07d75dd.ivf(AppServices.c858ae4138d04e3bbe19ef1b2862ffb7.be260c0bcdf74cd587934645967a1b45(target), AppServices.zv.ff0b28e3a7934218980e052ed48aefd1(AppServices.c858ae4138d04e3bbe19ef1b2862ffb7.be260c0bcdf74cd587934645967a1b45(source)));
				}
				if (!AppServices.xj.gav(AppServices.c858ae4138d04e3bbe19ef1b2862ffb7.e5b8ba7e4050408ea81fe9f472b08261(source)))
				{
					PaymentLine total = AppServices.c858ae4138d04e3bbe19ef1b2862ffb7.d6873c4793de4f229dfc8a0f32c778b2(target);
					AppServices.eab4f40442ee4296a87403b0d07d75dd.ivf(total, AppServices.ald.iyr(AppServices.zv.ff0b28e3a7934218980e052ed48aefd1(total), AppServices.zv.ff0b28e3a7934218980e052ed48aefd1(AppServices.c858ae4138d04e3bbe19ef1b2862ffb7.e5b8ba7e4050408ea81fe9f472b08261(source))));
					AppServices.eab4f40442ee4296a87403b0d07d75dd.ivf(AppServices.c858ae4138d04e3bbe19ef1b2862ffb7.e5b8ba7e4050408ea81fe9f472b08261(target), AppServices.zv.ff0b28e3a7934218980e052ed48aefd1(AppServices.c858ae4138d04e3bbe19ef1b2862ffb7.e5b8ba7e4050408ea81fe9f472b08261(source)));
				}
			}
			else
			{
				// Without recalculate, every amount and the e9443802743247998c78d7c82c267b3f value
				// are copied from source, each under its own check. The iyi and
				// adf1d828a6ac482d92d6ac5b01da1e3a amounts are copied only in this path. The
				// recalculate path zeroes iyi and leaves adf1 alone.
				if (!AppServices.xj.gav(AppServices.c858ae4138d04e3bbe19ef1b2862ffb7.d6873c4793de4f229dfc8a0f32c778b2(source)))
				{
					AppServices.eab4f40442ee4296a87403b0d07d75dd.ivf(AppServices.c858ae4138d04e3bbe19ef1b2862ffb7.d6873c4793de4f229dfc8a0f32c778b2(target), AppServices.zv.ff0b28e3a7934218980e052ed48aefd1(AppServices.c858ae4138d04e3bbe19ef1b2862ffb7.d6873c4793de4f229dfc8a0f32c778b2(source)));
				}
				if (!AppServices.xj.gav(AppServices.c858ae4138d04e3bbe19ef1b2862ffb7.iyj(source)))
				{
					AppServices.eab4f40442ee4296a87403b0d07d75dd.ivf(AppServices.c858ae4138d04e3bbe19ef1b2862ffb7.iyj(target), AppServices.zv.ff0b28e3a7934218980e052ed48aefd1(AppServices.c858ae4138d04e3bbe19ef1b2862ffb7.iyj(source)));
				}
				if (!AppServices.xj.gav(AppServices.c858ae4138d04e3bbe19ef1b2862ffb7.be260c0bcdf74cd587934645967a1b45(source)))
				{
					AppServices.eab4f40442ee4296a87403b0d07d75dd.ivf(AppServices.c858ae4138d04e3bbe19ef1b2862ffb7.be260c0bcdf74cd587934645967a1b45(target), AppServices.zv.ff0b28e3a7934218980e052ed48aefd1(AppServices.c858ae4138d04e3bbe19ef1b2862ffb7.be260c0bcdf74cd587934645967a1b45(source)));
				}
				if (!AppServices.xj.gav(AppServices.c858ae4138d04e3bbe19ef1b2862ffb7.e5b8ba7e4050408ea81fe9f472b08261(source)))
				{
					AppServices.eab4f40442ee4296a87403b0d07d75dd.ivf(AppServices.c858ae4138d04e3bbe19ef1b2862ffb7.e5b8ba7e4050408ea81fe9f472b08261(target), AppServices.zv.ff0b28e3a7934218980e052ed48aefd1(AppServices.c858ae4138d04e3bbe19ef1b2862ffb7.e5b8ba7e4050408ea81fe9f472b08261(source)));
				}
				if (!AppServices.xj.gav(AppServices.aa16edc773fc434899d7abd0c3b2c608.e9443802743247998c78d7c82c267b3f(source)))
				{
					// Here the value comes from source through
					// b83437399c6240e4a75252ce89ace40f.gjy, whereas the recalculate path writes
					// the constant 2.
					AppServices.abj.gxl(AppServices.aa16edc773fc434899d7abd0c3b2c608.e9443802743247998c78d7c82c267b3f(target), AppServices.b83437399c6240e4a75252ce89ace40f.gjy(AppServices.aa16edc773fc434899d7abd0c3b2c608.e9443802743247998c78d7c82c267b3f(source)));
				}
				if (!AppServices.xj.gav(AppServices.c858ae4138d04e3bbe19ef1b2862ffb7.iyi(source)))
				{
					AppServices.eab4f40442ee4296a87403b0d07d75dd.ivf(AppServices.c858ae4138d04e3bbe19ef1b2862ffb7.iyi(target), AppServices.zv.ff0b28e3a7934218980e052ed48aefd1(AppServices.c858ae4138d04e3bbe19ef1b2862ffb7.iyi(source)));
				}
				if (!AppServices.xj.gav(AppServices.c858ae4138d04e3bbe19ef1b2862ffb7.adf1d828a6ac482d92d6ac5b01da1e3a(source)))
				{
					AppServices.eab4f40442ee4296a87403b0d07d75dd.ivf(AppServices.c858ae4138d04e3bbe19ef1b2862ffb7.adf1d828a6ac482d92d6ac5b01da1e3a(target), AppServices.zv.ff0b28e3a7934218980e052ed48aefd1(AppServices.c858ae4138d04e3bbe19ef1b2862ffb7.adf1d828a6ac482d92d6ac5b01da1e3a(source)));
				}
			}
			// This amount sits after the branch, so it is copied from source in both modes, again
			// under a check.
			if (!AppServices.xj.gav(AppServices.c858ae4138d04e3bbe19ef1b2862ffb7.ddeec855234f4309ba5e47519ecf419a(source)))
			{
				AppServices.eab4f40442ee4296a87403b0d07d75dd.ivf(AppServices.c858ae4138d04e3bbe19ef1b2862ffb7.ddeec855234f4309ba5e47519ecf419a(target), AppServices.zv.ff0b28e3a7934218980e052ed48aefd1(AppServices.c858ae4138d04e3bbe19ef1b2862ffb7.ddeec855234f4309ba5e47519ecf419a(source)));
			}

			// Each service line of source goes through akv.iwn and is cast to ServiceLine, which
			// throws if another type comes back. It is then passed with target (itself run through
			// iwn each time) to e4fbb0d557314322b6d8091e916e9f3b.jva and handed to process.
			IEnumerator<ActEntry> enumerator = AppServices.yr.glq(AppServices.aks.iwf(source));
			try
			{
				while (AppServices.b6f761091edf4bbaa2a3420490ba1fcc.eud(enumerator))
				{
					ServiceLine serviceLine = (ServiceLine)AppServices.akv.iwn((ServiceLine)enumerator.Current);
					AppServices.e4fbb0d557314322b6d8091e916e9f3b.jva(serviceLine, (ActGroup)AppServices.akv.iwn(target));
					AppServices.d3b5038a38864004850c1108a5254294.iuk(process, AppServices.ake.iuf(serviceLine));
				}
			}
			finally
			{
				// The finally runs even when a step in the loop throws. The null check skips qj's
				// call when glq returned null.
				if (enumerator != null)
				{
					AppServices.qj.f545623f90ba4ef5898a55f30d0b065b(enumerator);
				}
			}

			// The enumerator variable is reused for the case data list. The first enumerator was
			// already passed to qj in the finally above.
			enumerator = AppServices.yr.glq(AppServices.aks.iwd(source));
			try
			{
				while (AppServices.b6f761091edf4bbaa2a3420490ba1fcc.eud(enumerator))
				{
					// sourceError keeps the original entry because its nested entries are read
					// from it below, not from iwn's result.
					CaseData sourceError = (CaseData)enumerator.Current;
					CaseData error = (CaseData)AppServices.akv.iwn(sourceError);
					AppServices.a33b3dc7c73f4b20bcb651b27f981357.jvc(error, (ActGroup)AppServices.akv.iwn(target));
					AppServices.d3b5038a38864004850c1108a5254294.iuk(process, AppServices.ake.iuf(error));
					// Nested entries are read from sourceError and passed to aqr.jve together with
					// target, not with error. Each one is also handed to process.
					IEnumerator<ActEntry> diagnoses = AppServices.yr.glq(AppServices.da29298ea69d43328c97bd58ab811e8e.d4908861e2974a1b95cb8143729e1d77(sourceError));
					try
					{
						while (AppServices.b6f761091edf4bbaa2a3420490ba1fcc.eud(diagnoses))
						{
							CaseEntry diagnosis = (CaseEntry)AppServices.akv.iwn((CaseEntry)diagnoses.Current);
							AppServices.aqr.jve(diagnosis, (ActGroup)AppServices.akv.iwn(target));
							AppServices.d3b5038a38864004850c1108a5254294.iuk(process, AppServices.ake.iuf(diagnosis));
						}
					}
					finally
					{
						// This inner finally runs once per case data, so each nested enumerator
						// goes to qj before the next case data is read.
						if (diagnoses != null)
						{
							AppServices.qj.f545623f90ba4ef5898a55f30d0b065b(diagnoses);
						}
					}
				}
			}
			finally
			{
				if (enumerator != null)
				{
					AppServices.qj.f545623f90ba4ef5898a55f30d0b065b(enumerator);
				}
			}
			// Nothing here catches exceptions. A throw partway leaves target, and whatever was
			// already handed to process, as they stood at that point.
			return target;
		}
	}
}
