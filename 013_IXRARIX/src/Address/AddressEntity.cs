/*
 * Models one address record stored under the data name "IXRARIX.ADDRESS". Typed properties read
 * its columns through the field list that Runtime2.EntityAccess.GetFields returns, and static Open
 * and FindByKey create or look up instances. ComputeAddressValue fills two calculated fields:
 * "Address", a display string built from the linked City and Street or their text fallbacks plus
 * the house parts, and "OCATO", taken from the Street or else the City. CreateValidationRules
 * registers the City and Street columns that the validation and OCATO code read, and
 * ValidateAddress adds errors for a missing City or for an outdated City or Street.
 */
using System;
using System.Data;
using System.Text;
using Rules;

namespace Address
{
	/// <summary>
	/// Serializable entity whose column values live in fields managed by PersistentObjectBase; each
	/// property below looks its field up by name on every access rather than caching it.
	/// </summary>
	[Serializable] public class AddressEntity: Common.Data.PersistentObjectBase
	{
		/// <summary>
		/// Public constructor that binds the instance to the "IXRARIX.ADDRESS" data name, the same
		/// literal that Open, FindByKey and CopyAsNew pass to the runtime.
		/// </summary>
		public AddressEntity():base("IXRARIX.ADDRESS")
		{
		}

		/// <summary>
		/// Lets a derived or cloned instance pass its own data name to the base instead of the
		/// fixed address name.
		/// </summary>
		protected AddressEntity(string DataName): base(DataName)
		{
		}

		/// <summary>
		/// Used by CreateInstance, so the base can build an instance tied to an object definition,
		/// a session and a primary key value.
		/// </summary>
		protected AddressEntity(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue): base(od, apartment, pkValue)
		{
		}

		/// <summary>
		/// Serialization constructor required by the Serializable attribute; all state restoration
		/// is left to the base.
		/// </summary>
		protected AddressEntity(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context): base(info, context)
		{
		}

		/// <summary>
		/// Factory hook called by the base when it needs a new instance of this concrete type for a
		/// definition, session and key.
		/// </summary>
		protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition definition, Domain.Session session, object primaryKey)
		{
			return new AddressEntity(definition, session, primaryKey);
		}

		/// <summary>
		/// Clones by creating an instance with the same data name as this one, read through
		/// EntityHelper.GetDataName; no column values are copied here.
		/// </summary>
		protected override EntityModels.EntityInstance CreateClone()
		{
			return new AddressEntity(Runtime2.EntityHelper.GetDataName(this));
		}

		/// <summary>
		/// Read-only key column "AddressID"; the cast assumes the runtime stores an IdValue for
		/// this field.
		/// </summary>
		public Types.IdValue AddressId
		{
			get
			{
				return (Types.IdValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "AddressID"));
			}
		}

		public TextTypes.TextValue House
		{
			get
			{
				return (TextTypes.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "House"));
			}
		}

		public TextTypes.TextValue Block
		{
			get
			{
				return (TextTypes.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Block"));
			}
		}

		public TextTypes.TextValue Flat
		{
			get
			{
				return (TextTypes.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Flat"));
			}
		}

		public TextTypes.TextValue HouseLet
		{
			get
			{
				return (TextTypes.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "HouseLet"));
			}
		}

		public TextTypes.TextValue FlatLet
		{
			get
			{
				return (TextTypes.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "FlatLet"));
			}
		}

		public TextTypes.TextValue CityText
		{
			get
			{
				return (TextTypes.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "CityText"));
			}
		}

		public TextTypes.TextValue StreetText
		{
			get
			{
				return (TextTypes.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "StreetText"));
			}
		}

		public DateTypes.DateValue DateRegistration
		{
			get
			{
				return (DateTypes.DateValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "DateRegistration"));
			}
		}

		public DateTypes.DateValue EditDate
		{
			get
			{
				return (DateTypes.DateValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "EditDate"));
			}
		}

		/// <summary>
		/// Linked City entity. The getter converts the stored field value with ValueConverter and
		/// casts it, and the setter writes the entity through ValueWriter.
		/// </summary>
		public Cities.City City
		{
			get
			{
				return (Cities.City)Runtime2.ValueConverter.GetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "City"));
			}
			set
			{
				Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "City"), value);
			}
		}

		public Streets.Street Street
		{
			get
			{
				return (Streets.Street)Runtime2.ValueConverter.GetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Street"));
			}
			set
			{
				Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Street"), value);
			}
		}

		/// <summary>
		/// With no session the instance is created by EntityFactory; with a session EntityLoader
		/// creates it within that session. The initialize flag is passed through to either path.
		/// </summary>
		public static AddressEntity Open(bool initialize = true, Domain.Session session = null)
		{
			if ((session == null))
			{
				return (AddressEntity)(Runtime2.EntityFactory.Create("IXRARIX.ADDRESS", initialize));
			}

			return (AddressEntity)(Runtime2.EntityLoader.Create(session, "IXRARIX.ADDRESS", initialize));
		}

		/// <summary>
		/// Looks up an address by primary key, through EntityCreator when session is null and
		/// through EntityFinder within the given session otherwise.
		/// </summary>
		public static AddressEntity FindByKey(object key, Domain.Session session = null)
		{
			if ((session == null))
			{
				return (AddressEntity)(Runtime2.EntityCreator.Find("IXRARIX.ADDRESS", key));
			}

			return (AddressEntity)(Runtime2.EntityFinder.Find(session, "IXRARIX.ADDRESS", key));
		}

		/// <summary>
		/// Field name constants for the stored columns, used when adding validation errors and
		/// column sets.
		/// </summary>
		public static readonly FieldNames.FieldName AddressIdField = new FieldNames.FieldName("AddressID");
		public static readonly FieldNames.FieldName HouseField = new FieldNames.FieldName("House");
		public static readonly FieldNames.FieldName BlockField = new FieldNames.FieldName("Block");
		public static readonly FieldNames.FieldName FlatField = new FieldNames.FieldName("Flat");
		public static readonly FieldNames.FieldName HouseLetField = new FieldNames.FieldName("HouseLet");
		public static readonly FieldNames.FieldName FlatLetField = new FieldNames.FieldName("FlatLet");
		public static readonly FieldNames.FieldName CityTextField = new FieldNames.FieldName("CityText");
		public static readonly FieldNames.FieldName StreetTextField = new FieldNames.FieldName("StreetText");
		public static readonly FieldNames.FieldName DateRegistrationField = new FieldNames.FieldName("DateRegistration");
		public static readonly FieldNames.FieldName EditDateField = new FieldNames.FieldName("EditDate");
		public static readonly FieldNames.FieldName CityField = new FieldNames.FieldName("City");
		public static readonly FieldNames.FieldName StreetField = new FieldNames.FieldName("Street");
		/// <summary>
		/// Name of the calculated display field filled by the "Address" branch of
		/// ComputeAddressValue and read by AddressText.
		/// </summary>
		public static readonly FieldNames.FieldName AddressField = new FieldNames.FieldName("Address");
		/// <summary>
		/// The field name string is "OCATO" while the constant is OkatoField; ComputeAddressValue
		/// matches on the string.
		/// </summary>
		public static readonly FieldNames.FieldName OkatoField = new FieldNames.FieldName("OCATO");

		/// <summary>
		/// Chooses a branch by comparing the field's name as a string: "Address" builds display
		/// text, "OCATO" picks a code, and any other name goes to the base computation.
		/// </summary>
		protected override void ComputeAddressValue(Fields.FieldContext field, FieldNames.FieldName fieldName)
		{
			// The name is converted to a plain string so it can be compared with the literals
			// below.
			string name = Runtime2.NameConverter.AsString(Runtime2.FieldContextAccessor.GetFieldName(field));

			if ((Runtime2.StringOps.AreEqual(name, "Address")))
			{
				StringBuilder builder = new StringBuilder();

				// The City entity takes precedence. CityText is only used when no City is linked,
				// so a linked City with an empty name still hides CityText.
				if ((Runtime2.CityAccessor.GetCity(this) != null))
				{
					if (!(Runtime2.StringChecks.IsNullOrEmpty(Runtime2.StringFormatter.Format(Runtime2.CityFields.GetTypeShort(Runtime2.CityAccessor.GetCity(this))))))
					{
						// A district prefix is written only when the city type abbreviation is not
						// "г" and the city has a district. Example: district "X", type "п", name
						// "Y" gives "X р-н, п.Y, ", while type "г" with name "Y" gives "г.Y, ".
						if ((Runtime2.StringOps.AreNotEqual(Runtime2.StringFormatter.Format(Runtime2.CityFields.GetTypeShort(Runtime2.CityAccessor.GetCity(this))), "г") && (Runtime2.CityDistrict.GetDistrict(Runtime2.CityAccessor.GetCity(this)) != null)))
						{
							Runtime2.BuilderOps.Append(Runtime2.BuilderOps.Append(Runtime2.BuilderOps.Append(builder, Runtime2.StringFormatter.Format(Runtime2.DistrictFields.GetName(Runtime2.CityDistrict.GetDistrict(Runtime2.CityAccessor.GetCity(this))))), " р-н"), ", ");
						}

						Runtime2.BuilderOps.Append(Runtime2.BuilderOps.Append(builder, Runtime2.StringFormatter.Format(Runtime2.CityFields.GetTypeShort(Runtime2.CityAccessor.GetCity(this)))), ".");
					}

					Runtime2.BuilderOps.Append(Runtime2.BuilderOps.Append(builder, Runtime2.StringFormatter.Format(Runtime2.CityFields.GetName(Runtime2.CityAccessor.GetCity(this)))), ", ");
				}
				else if (!(Runtime2.ValueChecks.IsNull(Runtime2.AddressFields.GetCityText(this))))
				{
					Runtime2.BuilderOps.Append(Runtime2.BuilderOps.Append(builder, Runtime2.StringFormatter.Format(Runtime2.AddressFields.GetCityText(this))), ", ");
				}

				// A Street counts only if its name is non-empty; otherwise StreetText is used when
				// not null. Example with street type "ул" and name "Z", this step adds "ул.Z, ".
				if (Runtime2.StreetAccessor.GetStreet(this) != null && !(Runtime2.StringChecks.IsNullOrEmpty(Runtime2.StringFormatter.Format(Runtime2.StreetFields.GetName(Runtime2.StreetAccessor.GetStreet(this))))))
				{
					if (!(Runtime2.StringChecks.IsNullOrEmpty(Runtime2.StringFormatter.Format(Runtime2.StreetFields.GetTypeShort(Runtime2.StreetAccessor.GetStreet(this))))))
					{
						Runtime2.BuilderOps.Append(Runtime2.BuilderOps.Append(builder, Runtime2.StringFormatter.Format(Runtime2.StreetFields.GetTypeShort(Runtime2.StreetAccessor.GetStreet(this)))), ".");
					}

					Runtime2.BuilderOps.Append(Runtime2.BuilderOps.Append(builder, Runtime2.StringFormatter.Format(Runtime2.StreetFields.GetName(Runtime2.StreetAccessor.GetStreet(this)))), ", ");
				}
				else if (!(Runtime2.ValueChecks.IsNull(Runtime2.AddressFields.GetStreetText(this))))
				{
					Runtime2.BuilderOps.Append(Runtime2.BuilderOps.Append(builder, Runtime2.StringFormatter.Format(Runtime2.AddressFields.GetStreetText(this))), ", ");
				}

				// House and its letter come first, then Block, then Flat and its letter; each part
				// is added only when its formatted text is non-empty.
				if (!(Runtime2.StringChecks.IsNullOrEmpty(Runtime2.StringFormatter.Format(Runtime2.AddressFields.GetHouse(this)))))
				{
					Runtime2.BuilderOps.Append(Runtime2.BuilderOps.Append(builder, ""), Runtime2.StringFormatter.Format(Runtime2.AddressFields.GetHouse(this)));

					if (!(Runtime2.StringChecks.IsNullOrEmpty(Runtime2.StringFormatter.Format(Runtime2.AddressFields.GetHouseLet(this)))))
					{
						Runtime2.BuilderOps.Append(builder, Runtime2.StringFormatter.Format(Runtime2.AddressFields.GetHouseLet(this)));

						if (!(Runtime2.StringChecks.IsNullOrEmpty(Runtime2.StringFormatter.Format(Runtime2.AddressFields.GetBlock(this)))) || !(Runtime2.StringChecks.IsNullOrEmpty(Runtime2.StringFormatter.Format(Runtime2.AddressFields.GetFlat(this)))))
						{
							Runtime2.BuilderOps.Append(builder, "");
						}
					}
				}

				// Block is checked on its own, so it is written even when House is empty.
				if (!(Runtime2.StringChecks.IsNullOrEmpty(Runtime2.StringFormatter.Format(Runtime2.AddressFields.GetBlock(this)))))
				{
					Runtime2.BuilderOps.Append(Runtime2.BuilderOps.Append(builder, ""), Runtime2.StringFormatter.Format(Runtime2.AddressFields.GetBlock(this)));

					if (!(Runtime2.StringChecks.IsNullOrEmpty(Runtime2.StringFormatter.Format(Runtime2.AddressFields.GetFlat(this)))))
					{
						Runtime2.BuilderOps.Append(builder, "");
					}
				}

				// FlatLet is only written after a non-empty Flat; a FlatLet without a Flat is
				// dropped.
				if (!(Runtime2.StringChecks.IsNullOrEmpty(Runtime2.StringFormatter.Format(Runtime2.AddressFields.GetFlat(this)))))
				{
					Runtime2.BuilderOps.Append(Runtime2.BuilderOps.Append(builder, ""), Runtime2.StringFormatter.Format(Runtime2.AddressFields.GetFlat(this)));

					if (!(Runtime2.StringChecks.IsNullOrEmpty(Runtime2.StringFormatter.Format(Runtime2.AddressFields.GetFlatLet(this)))))
					{
						Runtime2.BuilderOps.Append(builder, Runtime2.StringFormatter.Format(Runtime2.AddressFields.GetFlatLet(this)));
					}
				}

				// The whole built text is stored in the calculated field; if every source is empty
				// the field gets an empty string rather than null.
				Runtime2.ValueWriter.SetValue(field, Runtime2.BuilderText.GetText(builder));
			}
			else if ((Runtime2.StringOps.AreEqual(name, "OCATO")))
			{
				// Null marks "no code found", which is turned into a null field below instead of a
				// value.
				string okato = null;

				// The Street's code takes precedence over the City's, and the City is used only
				// when no Street is linked or the Street's code is null.
				if ((Runtime2.StreetAccessor.GetStreet(this) != null && !(Runtime2.ValueChecks.IsNull(Runtime2.StreetFields.GetOkato(Runtime2.StreetAccessor.GetStreet(this))))))
				{
					okato = Runtime2.StringFormatter.Format(Runtime2.StreetFields.GetOkato(Runtime2.StreetAccessor.GetStreet(this)));
				}
				else if ((Runtime2.CityAccessor.GetCity(this) != null && !(Runtime2.ValueChecks.IsNull(Runtime2.CityFields.GetOkato(Runtime2.CityAccessor.GetCity(this))))))
				{
					okato = Runtime2.StringFormatter.Format(Runtime2.CityFields.GetOkato(Runtime2.CityAccessor.GetCity(this)));
				}

				// With neither source available the field is marked null rather than given an
				// empty string.
				if (okato == null)
				{
					Runtime2.FieldState.SetNull(field, true);
				}
				else
				{
					Runtime2.ValueWriter.SetValue(field, okato);
				}
			}
			else
			{
				// Every other calculated field is delegated to the base computation.
				Runtime2.BaseMembers.ComputeValue(this, field, fieldName);
			}
		}

		/// <summary>
		/// Builds a new unsaved address that holds the same Block, City, CityText, Flat, FlatLet,
		/// House, HouseLet, DateRegistration, Street and StreetText. AddressID and EditDate are not
		/// copied.
		/// </summary>
		public AddressEntity CopyAsNew()
		{
			// Only an entity that is no longer new can be copied; a new one falls through to the
			// ArgumentException at the end.
			if (!(Runtime2.EntityState.IsNew(this)))
			{
				// A read demand is made before loading, so copying requires the same access as
				// reading this record.
				Runtime2.AccessControl.Demand(this, new Rules.ValidationResult(Attributes.KeyAttributeInfo.Read));
				// Loads this entity's values before they are read into the copy.
				Runtime2.EntityLoading.Load(this, false);
				// The copy is created by EntityFactory without a session, the same path as Open
				// with no session and initialize true.
				AddressEntity copy = (AddressEntity)(Runtime2.EntityFactory.Create("IXRARIX.ADDRESS", true));
				Runtime2.TextValueWriter.SetText(Runtime2.AddressFields.BlockOf(copy), Runtime2.StringFormatter.Format(Runtime2.AddressFields.GetBlock(this)));

				// City and Street are only assigned when linked, so a missing link leaves the
				// copy's field at its initial value instead of writing null.
				if ((Runtime2.CityAccessor.GetCity(this) != null))
				{
					Runtime2.CitySetter.SetCity(copy, (Cities.City)(Runtime2.EntityCasts.AsEntity(Runtime2.CityAccessor.GetCity(this))));
				}

				Runtime2.TextValueWriter.SetText(Runtime2.AddressFields.CityTextOf(copy), Runtime2.StringFormatter.Format(Runtime2.AddressFields.GetCityText(this)));
				Runtime2.TextValueWriter.SetText(Runtime2.AddressFields.FlatOf(copy), Runtime2.StringFormatter.Format(Runtime2.AddressFields.GetFlat(this)));
				Runtime2.TextValueWriter.SetText(Runtime2.AddressFields.FlatLetOf(copy), Runtime2.StringFormatter.Format(Runtime2.AddressFields.GetFlatLet(this)));
				Runtime2.TextValueWriter.SetText(Runtime2.AddressFields.HouseOf(copy), Runtime2.StringFormatter.Format(Runtime2.AddressFields.GetHouse(this)));
				Runtime2.TextValueWriter.SetText(Runtime2.AddressFields.HouseLetOf(copy), Runtime2.StringFormatter.Format(Runtime2.AddressFields.GetHouseLet(this)));

				// The registration date is copied only when it is not null.
				if (!(Runtime2.NullChecks.IsNull(Runtime2.DateFields.GetDateRegistration(this))))
				{
					Runtime2.DateValueWriter.SetValue(Runtime2.DateFields.DateRegistrationOf(copy), Runtime2.DateValueReader.GetValue(Runtime2.DateFields.GetDateRegistration(this)));
				}

				if ((Runtime2.StreetAccessor.GetStreet(this) != null))
				{
					Runtime2.StreetSetter.SetStreet(copy, (Streets.Street)(Runtime2.EntityCasts.AsEntity(Runtime2.StreetAccessor.GetStreet(this))));
				}

				Runtime2.TextValueWriter.SetText(Runtime2.AddressFields.StreetTextOf(copy), Runtime2.StringFormatter.Format(Runtime2.AddressFields.GetStreetText(this)));

				// The copy is returned unsaved.
				return copy;
			}

			// Reached for an entity that is still new; the message says a copy cannot be made for
			// a new object.
			throw new ArgumentException("Для нового объекта копию сделать нельзя!");
		}

		/// <summary>
		/// Starts from the rules produced by QueryBuilder.CreateRules and extends them only when
		/// the context is a Checks.ValidationContext.
		/// </summary>
		public override Rules.ValidationResult CreateValidationRules(Rules.ValidationContext context)
		{
			Rules.ValidationResult rules = Runtime2.QueryBuilder.CreateRules(this, context);

			// The column sets pair CityField and StreetField with the ActualStatus and Okato
			// columns of City and Street, the same columns that ValidateAddress and the OCATO
			// branch read.
			if ((context is Checks.ValidationContext))
			{
				Runtime2.PropertyAdder.Add(rules, new Columns.ColumnSet(new Parameters.ParameterValue[]{ CityField, Cities.City.ActualStatusColumn }));
				Runtime2.PropertyAdder.Add(rules, new Columns.ColumnSet(new Parameters.ParameterValue[]{ StreetField, Streets.Street.ActualStatusColumn }));
				Runtime2.PropertyAdder.Add(rules, new Columns.ColumnSet(new Parameters.ParameterValue[]{ CityField, Cities.City.OkatoColumn }));
				Runtime2.PropertyAdder.Add(rules, new Columns.ColumnSet(new Parameters.ParameterValue[]{ StreetField, Streets.Street.OkatoColumn }));
			}

			return rules;
		}

		/// <summary>
		/// Adds errors on top of the base validation result and returns that same result object.
		/// </summary>
		protected override Checks.ValidationResult ValidateAddress(Checks.ValidationContext context)
		{
			Checks.ValidationResult result = Runtime2.BaseValidation.Validate(this, context);

			// A missing City gives the "required field" error, and the City and Street status
			// checks are skipped.
			if ((Runtime2.CityAccessor.GetCity(this) == null))
			{
				Runtime2.ValidationErrors.Add(result, this, CityField, "Обязательное поле");
			}
			else
			{
				// A non-null City status that is not 0 is reported as an outdated locality; a null
				// status passes.
				if (!(Runtime2.NullChecks.IsNull(Runtime2.CityStatus.GetActualStatus(Runtime2.CityAccessor.GetCity(this)))) && Runtime2.IntValues.GetInt(Runtime2.CityStatus.GetActualStatus(Runtime2.CityAccessor.GetCity(this))) != 0)
				{
					Runtime2.ValidationErrors.Add(result, this, CityField, "Указан устаревший населенный пункт");
				}

				// Street is optional: no error when it is absent or its status is null, and an
				// outdated-street error when its status is non-zero.
				if (Runtime2.StreetAccessor.GetStreet(this) != null && !(Runtime2.NullChecks.IsNull(Runtime2.StreetStatus.GetActualStatus(Runtime2.StreetAccessor.GetStreet(this)))) && Runtime2.IntValues.GetInt(Runtime2.StreetStatus.GetActualStatus(Runtime2.StreetAccessor.GetStreet(this))) != 0)
				{
					Runtime2.ValidationErrors.Add(result, this, StreetField, "Указана устаревшая улица");
				}
			}

			return result;
		}

		/// <summary>
		/// Text of the calculated "Address" field, read through FieldText.Get with AddressField.
		/// </summary>
		public string AddressText
		{
			get
			{
				return Runtime2.FieldText.Get(this, AddressField);
			}
		}
	}
}
