using GEst.Expression;
using IXRARIX.Entities;
using RaldaVia.Common;

namespace IXRARIX.Processes
{
	/// <summary>
	/// Выгрузки и преобразование платёжных поручений на сервере (CreatePaymentOrderXmlProcessHandler): результат -
	/// под процессом (файл, словарь файлов по именам или число созданных), имя файла - в "ParamName".
	/// </summary>
	public static class PaymentProcesses
	{
		/// <summary>Платёжное поручение счёта МТР для бухгалтерии (Z-файл).</summary>
		public static Process CreateUnloadPayOrderBUH(MTR_SCHET schet)
		{
			return new Process("PaymentOrderXmlProcess", schet);
		}

		/// <summary>Федеральное платёжное поручение (PL-файл); null под процессом - в нём нет счетов.</summary>
		public static Process CreateUnloadFomsPayment(FOMS_PAYMENT payment)
		{
			return new Process("UnLoadFomsPaymentProcess", payment);
		}

		/// <summary>Федеральные платёжные поручения из платёжных поручений по счетам МТР; под процессом - их число.</summary>
		public static Process CreateConvertToFomsPayment(QueryResult orders)
		{
			return new Process("PaymentConvertProcess", orders);
		}

		/// <summary>Федеральное платёжное поручение платёжного поручения (созданное, если его ещё нет).</summary>
		public static Process CreateUnloadSchetsFomsPayment(PAYMENT_ORDER order)
		{
			return new Process("UnLoadSchetsFomsPaymentName", order);
		}

		/// <summary>Файлы пакета платёжных поручений по их именам.</summary>
		public static Process CreateUnloadPaymentPack(QueryResult orders)
		{
			return new Process("UnloadPaymentOrderName", orders);
		}
	}
}
