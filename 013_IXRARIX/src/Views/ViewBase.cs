/*
 * Maps IXRARIX.VIEW_BASE to a record whose only exposed column is its id, read by name through
 * FieldAccessor and cast to IdValue. Create and Find go through a session when one is given, and
 * through EntityFactory or EntityCreator otherwise.
 */
using System;
using System.Runtime.Serialization;
using Data2;
using Domain;
using Runtime2;
using Types;
using Common.Data;
using FieldNames;
using EntityModels;

namespace Views
{
    [Serializable]
    public partial class ViewBase : PersistentObjectBase
    {
        /// <summary>
        /// Binds this record to the IXRARIX.VIEW_BASE table; Create and Find use the same string.
        /// </summary>
        public ViewBase(): base("IXRARIX.VIEW_BASE") {}

        protected ViewBase(string DataName): base(DataName){}

        protected ViewBase(ObjectDefinition od, Session apartment, object pkValue): base(od, apartment, pkValue){}

        protected ViewBase(SerializationInfo info, StreamingContext context): base(info, context){}

        /// <summary>
        /// Returns a ViewBase rather than the base type, so records the base builds for this
        /// definition keep the concrete class.
        /// </summary>
        protected override EntityInstance CreateInstance(ObjectDefinition f, Session s, object ap)
        {
            return new ViewBase(f, s, ap);
        }

        protected override EntityInstance CreateClone()
        {
            return new ViewBase(EntityHelper.osj(this));
        }





        public IdValue GetViewBaseID()
        {
            return (IdValue) FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this),"ViewBaseID");
        }


        /// <summary>
        /// When s is null, EntityFactory creates the record; otherwise EntityLoader creates it in
        /// that session.
        /// </summary>
        public static ViewBase Create(bool f = true, Session s = null)
        {
            return s == null ? (ViewBase) EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IXRARIX.VIEW_BASE",f) : (ViewBase) EntityLoader.a3d150697eda48e7a22563eaa05ab009(s,"IXRARIX.VIEW_BASE",f);
        }

        public static ViewBase Find(object f, Session s = null)
        {
            return s == null ? (ViewBase) EntityCreator.osz("IXRARIX.VIEW_BASE",f) : (ViewBase) EntityFinder.ffbfc478bcc8460195cfd426f769bd60(s,"IXRARIX.VIEW_BASE",f);
        }
        static ViewBase()
        {
            // Registers the single column name once, matching the string that GetViewBaseID
            // passes.
            e4fc39fefd3144ecab923218794a611b = new FieldName("ViewBaseID");
        }
    }
}
