/*
 * Maps the IXRARIX.POLICY_PERSONB entity onto typed C# properties. Each property passes
 * Runtime2.EntityAccess.phc(this) and a field name string to Runtime2.FieldAccessor, so a property
 * works only while its string matches a field name the entity defines. Instances come from the
 * static Load and LoadByKey methods, or from the base calling CreateEntity and CloneEntity, both
 * of which keep the concrete type PersonBPolicy. Number and FileType are read-only here, while
 * InsuredPolicy and TempInsuredPolicy also have setters. GenerateNumber overrides a base handler
 * and builds its value from a lookup keyed by the data name and the field name "Number".
 */
using System;
using System.Data.SqlClient;
using System.Data.Common;
using System.Runtime.Serialization;

namespace PersonBPolicies
{
    [Serializable]
    public partial class PersonBPolicy : __n07d6828c20aaa3847a32b948.__n270c67cbefe0a292e953e4c8
    {
        #region Constructors

        /// <summary>
        /// Binds the entity to "IXRARIX.POLICY_PERSONB". This name is also used for the number
        /// sequence in GenerateNumber.
        /// </summary>
        public PersonBPolicy ()
            : base("IXRARIX.POLICY_PERSONB")
        {
        }

        /// <summary>
        /// Lets a subclass bind to another data name, since the public constructor always passes
        /// IXRARIX.POLICY_PERSONB.
        /// </summary>
        protected PersonBPolicy(string DataName)
            : base(DataName)
        {
        }

        /// <summary>
        /// Takes the object definition, session and primary key value, and CreateEntity calls it
        /// with those same three arguments.
        /// </summary>
        protected PersonBPolicy(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue)
            : base (od, apartment, pkValue)
        {
        }

        /// <summary>
        /// Deserialization constructor for this [Serializable] type. It does nothing but forward
        /// the serialization data to the base.
        /// </summary>
        protected PersonBPolicy(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #endregion

        #region Factory methods

        /// <summary>
        /// Overrides the base factory so that entities the base builds from a definition, session
        /// and key are PersonBPolicy instances rather than the base type.
        /// </summary>
        protected override EntityModels.EntityInstance CreateEntity(Data2.ObjectDefinition f, Domain.Session s, object ap)
        {
            return new PersonBPolicy(f, s, ap);
        }

        protected override EntityModels.EntityInstance CloneEntity()
        {
            // The only one-argument constructor takes a data name, so the clone is built from the
            // string Runtime2.EntityHelper.osj returns for this instance.
            return new PersonBPolicy(Runtime2.EntityHelper.osj(this));
        }

        #endregion


   public __ne48c0643124cfecc19c98cff.TextValue Number
   {
   get
   {
   // The field object is cast straight to TextValue, without the ValueConverter step the
   // entity-reference properties use.
   return (__ne48c0643124cfecc19c98cff.TextValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "Number");
   }
   }

    public __ne48c0643124cfecc19c98cff.TextValue FileType
   {
   get
   {
   return (__ne48c0643124cfecc19c98cff.TextValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "FileType");
   }
   }

    public App.InsurancePolicy.InsurancePolicyRecord InsuredPolicy
   {
   get
   {
   // Reference fields go through Runtime2.ValueConverter.ovy before the cast. A plain cast lets
   // null through but throws InvalidCastException if the converted object is another type.
   return (App.InsurancePolicy.InsurancePolicyRecord)Runtime2.ValueConverter.ovy(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "InsuredPolicy"));
   }
   set
   {
   // Writes through Runtime2.ValueWriter to the same field object the getter reads, so the string
   // "InsuredPolicy" must match in both accessors.
   Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "InsuredPolicy"), value);
   }
   }

    public Insurance4.TempInsuredPolicy TempInsuredPolicy
   {
   get
   {
   // Follows the same convert-then-cast pattern as InsuredPolicy, using the field
   // "TempInsuredPolicy".
   return (Insurance4.TempInsuredPolicy)Runtime2.ValueConverter.ovy(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "TempInsuredPolicy"));
   }
   set
   {
   Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "TempInsuredPolicy"), value);
   }
   }

        /// <summary>
        /// Получи и инициализирай обект чрез асоциираният с него апартамент.
        /// Ако няма инициализиран такъв, се създава подразбиращ се.
        /// </summary>
        /// <param name="f">Указва дали обекта да се зареди от базата данни.</param>
        /// <param name="s">Апартамент, изполван за извличане на обекта от базата данни. Ако е null, на обекта се присвоява подразбиращия се инстанциран апартамент.</param>
        public static PersonBPolicy Load(bool f = true, Domain.Session s = null)
        {
            // A null session takes the call that needs only the data name and the flag, and a
            // supplied session is passed along with them. In either branch, a result of another
            // entity type makes the cast throw.
            if (s == null)
            {
                return (PersonBPolicy)Runtime2.EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IXRARIX.POLICY_PERSONB", f);
            }
            else
            {
                return (PersonBPolicy)Runtime2.EntityLoader.a3d150697eda48e7a22563eaa05ab009(s, "IXRARIX.POLICY_PERSONB", f);
            }
        }

        /// <summary>
        /// Създава нов обект със стойност по назначение.
        /// </summary>
        /// <param name="f">Първична стойност.</param>
        /// <param name="s">Апартамент.</param>
        public static PersonBPolicy LoadByKey(object f, Domain.Session s = null)
        {
            if (s == null)
            {
                // With no session, only the data name and key are passed. With a session, a
                // different runtime call also receives it.
                return (PersonBPolicy)Runtime2.EntityCreator.osz("IXRARIX.POLICY_PERSONB", f);
            }
            else
            {
                return (PersonBPolicy)Runtime2.EntityFinder.ffbfc478bcc8460195cfd426f769bd60(s, "IXRARIX.POLICY_PERSONB", f);
            }
        }

        #region Event handlers

        protected override void GenerateNumber()
        {
            // This call on the entity runs before the value is computed and handed over in the
            // next statement.
            Runtime2.azt.a816c7830f384be9946c253cb58937c8(this);
            // Gets a value keyed by the data name and the field "Number" and converts it to a
            // string. It passes that string with 4 and '0' to Runtime2.bel.pzs, then hands the
            // result, together with Runtime2.bfg.qdf(this), to the final call.
            Runtime2.ae7337dc857e42818e637650bf143521.a97cf80e27684b1c873cc1e2f8c12b2e(Runtime2.bfg.qdf(this), Runtime2.bel.pzs(Runtime2.b273d0a703f646978d1d4e4910a289ce.cf7770d80c24451bbd53f7c5d42ba015("IXRARIX.POLICY_PERSONB", "Number").ToString(), 4, '0'));
        }

        #endregion


        static PersonBPolicy()
        {
            // Each static field gets a FieldName built from the same string its property passes to
            // the accessor, so renaming a field means changing both places.
            b19fc6efea354ba5966f2a43509ad012 = new FieldNames.FieldName("Number");
            eym = new FieldNames.FieldName("FileType");
            c664935cde734c6db55cf8eb7fc7e8fd = new FieldNames.FieldName("InsuredPolicy");
            fcdb5edcb9904bb78cdcc99d14d9ff61 = new FieldNames.FieldName("TempInsuredPolicy");
        }
    }
}
