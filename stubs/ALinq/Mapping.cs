// Stand-in for ALinq.Mapping (ALinq, a commercial ORM, is not available here): the mapping
// attributes and the meta model read from them, with the members that this project calls.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;

namespace ALinq.Mapping
{
    /// <summary>
    /// Builds a meta model from the mapping attributes by reflection: GetMetaType creates one
    /// MetaType per entity type on first request and then reuses it, each MetaType wraps its Column
    /// and Association properties as MetaDataMembers, and an association's key members are found
    /// only on the first read of Association, by matching the comma-separated ThisKey and OtherKey
    /// names against the members of both types.
    /// </summary>
    public enum UpdateCheck { Never }

    public sealed class TableAttribute : Attribute
    {
        public string Name { get; set; }
    }

    public sealed class ColumnAttribute : Attribute
    {
        public string Name { get; set; }
        public string DbType { get; set; }
        public UpdateCheck UpdateCheck { get; set; }
        public bool IsPrimaryKey { get; set; }
        public bool IsDbGenerated { get; set; }
        public bool IsDiscriminator { get; set; }
    }

    public sealed class AssociationAttribute : Attribute
    {
        public string Name { get; set; }
        public string Storage { get; set; }
        public string ThisKey { get; set; }
        public string OtherKey { get; set; }
        public bool IsForeignKey { get; set; }
    }

    public sealed class ProviderAttribute : Attribute
    {
        public ProviderAttribute(Type type)
        {
            Type = type;
        }

        public Type Type { get; private set; }
    }

    public sealed class MetaModel
    {
        readonly Dictionary<Type, MetaType> types = new Dictionary<Type, MetaType>();

        internal MetaModel(Type providerType)
        {
            ProviderType = providerType;
        }

        public Type ProviderType { get; private set; }

        public MetaType GetMetaType(Type type)
        {
            MetaType metaType;
            if (!types.TryGetValue(type, out metaType))
                types[type] = metaType = new MetaType(this, type);
            return metaType;
        }
    }

    public sealed class MetaType
    {
        internal readonly MetaModel Model;

        internal MetaType(MetaModel model, Type type)
        {
            Model = model;
            var table = (TableAttribute)Attribute.GetCustomAttribute(type, typeof(TableAttribute));
            Table = new MetaTable { TableName = table.Name };
            DataMembers = type.GetProperties()
                .Where(p => p.IsDefined(typeof(ColumnAttribute), true) || p.IsDefined(typeof(AssociationAttribute), true))
                .Select(p => new MetaDataMember(this, p)).ToList().AsReadOnly();
        }

        public MetaTable Table { get; private set; }

        public ReadOnlyCollection<MetaDataMember> DataMembers { get; private set; }

        public MetaDataMember GetDataMember(MemberInfo member)
        {
            return DataMembers.FirstOrDefault(m => m.Name == member.Name);
        }
    }

    public sealed class MetaTable
    {
        public string TableName { get; internal set; }
    }

    public sealed class MetaDataMember
    {
        readonly MetaType declaringType;
        readonly PropertyInfo property;
        readonly ColumnAttribute column;
        readonly AssociationAttribute association;
        MetaAssociation metaAssociation;

        internal MetaDataMember(MetaType declaringType, PropertyInfo property)
        {
            this.declaringType = declaringType;
            this.property = property;
            column = (ColumnAttribute)Attribute.GetCustomAttribute(property, typeof(ColumnAttribute));
            association = (AssociationAttribute)Attribute.GetCustomAttribute(property, typeof(AssociationAttribute));
        }

        public MemberInfo Member { get { return property; } }
        public string Name { get { return property.Name; } }
        public string MappedName { get { return column != null && column.Name != null ? column.Name : Name; } }
        public Type Type { get { return property.PropertyType; } }
        public bool IsPrimaryKey { get { return column != null && column.IsPrimaryKey; } }
        public bool IsDbGenerated { get { return column != null && column.IsDbGenerated; } }
        public bool IsDiscriminator { get { return column != null && column.IsDiscriminator; } }
        public bool IsAssociation { get { return association != null; } }

        public MetaAssociation Association
        {
            get
            {
                if (association != null && metaAssociation == null)
                    metaAssociation = new MetaAssociation(declaringType, association, Type);
                return metaAssociation;
            }
        }

        internal object GetValue(object entity)
        {
            return property.GetValue(entity, null);
        }

        internal void SetValue(object entity, object value)
        {
            property.SetValue(entity, value, null);
        }
    }

    public sealed class MetaAssociation
    {
        internal readonly Type OtherType;

        internal MetaAssociation(MetaType thisType, AssociationAttribute association, Type memberType)
        {
            OtherType = memberType.IsGenericType ? memberType.GetGenericArguments()[0] : memberType;
            ThisKey = Keys(thisType, association.ThisKey);
            OtherKey = Keys(thisType.Model.GetMetaType(OtherType), association.OtherKey);
        }

        public ReadOnlyCollection<MetaDataMember> ThisKey { get; private set; }
        public ReadOnlyCollection<MetaDataMember> OtherKey { get; private set; }

        static ReadOnlyCollection<MetaDataMember> Keys(MetaType type, string names)
        {
            return names.Split(',').Select(n => type.DataMembers.First(m => m.Name == n.Trim())).ToList().AsReadOnly();
        }

        internal bool Joins(object entity, object other)
        {
            for (int i = 0; i < ThisKey.Count; i++)
                if (!Equals(ThisKey[i].GetValue(entity), OtherKey[i].GetValue(other)))
                    return false;
            return true;
        }
    }
}
