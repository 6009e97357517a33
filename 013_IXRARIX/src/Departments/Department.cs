/*
 * Maps the persisted "IES.DEPARTMENT" record type to a Department object whose code, name and id
 * fields are read-only and whose Lpu link can be set. Values move through FieldAccessor by field
 * name, keyed on EntityAccess.phc(this). The static Load methods and the base-class hooks all
 * build or return instances under the same definition name.
 */
namespace Departments
{
    using Common.Data;
    using Types;
    using Runtime2;
    using EntityModels;
    using Organizations;
    using Data2;
    using FieldNames;
    using Domain;
    using __ne48c0643124cfecc19c98cff;
    using System;
    using System.Runtime.Serialization;

    [Serializable]
    public partial class Department : PersistentObjectBase
    {
        /// <summary>
        /// Callers use this constructor for a new Department; the definition name must match the
        /// literal used in both Load overloads.
        /// </summary>
        public Department() : 
                base("IES.DEPARTMENT")
        {
        }

        protected Department(string DataName) : 
                base(DataName)
        {
        }

        protected Department(ObjectDefinition od, Session apartment, object pkValue) : 
                base(od, apartment, pkValue)
        {
        }

        protected Department(SerializationInfo info, StreamingContext context) : 
                base(info, context)
        {
        }

        protected override EntityInstance CreateFromData(ObjectDefinition f, Session s, 
            object ap)
        {
            // Returns the derived type so that base-class materialization from a definition, a
            // session and a key yields a Department.
            return new Department(f, s, ap);
        }

        protected override EntityInstance Clone()
        {
            // The copy is created from the string that EntityHelper.osj(this) returns, through the
            // single-string constructor.
            return new Department(EntityHelper.osj(this));
        }

        public IdValue DepartmentID
        {
            get
            {
                // The id, code and name have no setter, so they can only be read through this
                // class.
                return ((IdValue)(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "DepartmentID")));
            }
        }

        public TextValue Code
        {
            get
            {
                return ((TextValue)(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "Code")));
            }
        }

        public TextValue Name
        {
            get
            {
                return ((TextValue)(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "Name")));
            }
        }

        public MedicalOrganization Lpu
        {
            get
            {
                return ((MedicalOrganization)(ValueConverter.ovy(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "Lpu"))));
            }

            set
            {
                // Writes the new value through ValueWriter using the same accessor that the getter
                // reads.
                ValueWriter.d241e3c6622143849c6b468cb0d0662c(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "Lpu"), value);
            }
        }

        public static Department Load(bool f = true, Session s = null)
        {
            // Without a session the EntityFactory helper is used, otherwise EntityLoader gets the
            // session; Load() with no arguments resolves here because f defaults to true.
            if ((s == null))
            {
                return ((Department)(EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IES.DEPARTMENT", f)));
            }
            else
            {
                return ((Department)(EntityLoader.a3d150697eda48e7a22563eaa05ab009(s, "IES.DEPARTMENT", f)));
            }
        }

        public static Department Load(object f, Session s = null)
        {
            // A null session routes to EntityCreator.osz, a given one to EntityFinder; calling
            // Load(null) binds here, not to the bool overload.
            if ((s == null))
            {
                return ((Department)(EntityCreator.osz("IES.DEPARTMENT", f)));
            }
            else
            {
                return ((Department)(EntityFinder.ffbfc478bcc8460195cfd426f769bd60(s, "IES.DEPARTMENT", f)));
            }
        }

        static Department()
        {
            // Four names in total, one per property, spelled exactly as the getter and setter
            // literals.
            csv = new FieldName("DepartmentID");
            csw = new FieldName("Code");
            bebcaf589bb2401292aba7c050709bd0 = new FieldName("Name");
            csx = new FieldName("Lpu");
        }
    }
}
