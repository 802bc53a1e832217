/*
 * Declares the enumerations the eCmrXmlLibrary model uses for actor roles and representative
 * roles, statuses, transport and entity kinds, places and numbered codes. Each member carries an
 * EnumMemberAttribute whose Value is its text form; the types hold no methods or shared state.
 * ToString and Enum.Parse see only member names, which match the text for word codes such as
 * CARRIER but not for numeric or dotted ones, so those round-trip only through a serializer that
 * reads the attribute. Underlying integers follow declaration order from zero, not the text:
 * TransportTypeEnum._1 is 0 and _1002 is 9, so inserting or reordering members renumbers every
 * later one for code that stores integers. Because a type named Enum is declared in this
 * namespace, code inside eCmrXmlLibrary that means System.Enum must write it out in full.
 */
using System;
using System.Runtime.Serialization;

namespace eCmrXmlLibrary
{
    /// <remarks/>
    public enum ActorRepresentativeRole
    {
        
        /// <remarks/>
        [EnumMemberAttribute(Value="1")]
        _1,
        
        /// <remarks/>
        [EnumMemberAttribute(Value="2")]
        _2,
        
        /// <remarks/>
        [EnumMemberAttribute(Value="3")]
        _3,
        
        /// <remarks/>
        [EnumMemberAttribute(Value="4")]
        _4,
        
        /// <remarks/>
        [EnumMemberAttribute(Value="5")]
        _5,
        
        /// <remarks/>
        [EnumMemberAttribute(Value="6")]
        _6,
        
        /// <remarks/>
        [EnumMemberAttribute(Value="7")]
        _7,
        
        /// <remarks/>
        [EnumMemberAttribute(Value="8")]
        _8,
        
        /// <remarks/>
        [EnumMemberAttribute(Value="9")]
        _9,
        
        /// <remarks/>
        [EnumMemberAttribute(Value="10")]
        _10,
        
        /// <remarks/>
        [EnumMemberAttribute(Value="11")]
        _11,
        
        /// <remarks/>
        [EnumMemberAttribute(Value="12")]
        _12,
        
        /// <remarks/>
        [EnumMemberAttribute(Value="13")]
        _13,
        
        /// <remarks/>
        [EnumMemberAttribute(Value="14")]
        _14,
        
        /// <remarks/>
        [EnumMemberAttribute(Value="15")]
        _15,
        
        /// <remarks/>
        [EnumMemberAttribute(Value="16")]
        _16,
        
        /// <remarks/>
        [EnumMemberAttribute(Value="17")]
        _17,
        
        /// <remarks/>
        [EnumMemberAttribute(Value="18")]
        _18,
        
        /// <remarks/>
        [EnumMemberAttribute(Value="19")]
        _19,
        
        /// <remarks/>
        [EnumMemberAttribute(Value="20")]
        _20,
        
        /// <remarks/>
        [EnumMemberAttribute(Value="21")]
        _21,
        
        /// <remarks/>
        [EnumMemberAttribute(Value="22")]
        _22,
    }
    
    /// <remarks/>
    public enum ActorRole
    {
        
        /// <remarks/>
        [EnumMemberAttribute(Value="CONSIGNOR")]
        CONSIGNOR,
        
        /// <remarks/>
        [EnumMemberAttribute(Value="CARRIER")]
        CARRIER,
        
        /// <remarks/>
        [EnumMemberAttribute(Value="CONSIGNEE")]
        CONSIGNEE,
        
        /// <remarks/>
        [EnumMemberAttribute(Value="CUSTOMER")]
        CUSTOMER,
        
        /// <remarks/>
        [EnumMemberAttribute(Value="EXPEDITOR")]
        EXPEDITOR,
        
        /// <remarks/>
        [EnumMemberAttribute(Value="STORAGE")]
        STORAGE,
        
        /// <remarks/>
        [EnumMemberAttribute(Value="THIRD_PARTY")]
        THIRD_PARTY,
    }
    
    /// <remarks/>
    public enum ApiResponseStatus
    {
        
        /// <remarks/>
        [EnumMemberAttribute(Value="PENDING")]
        PENDING,
        
        /// <remarks/>
        [EnumMemberAttribute(Value="FAILED")]
        FAILED,
        
        /// <remarks/>
        [EnumMemberAttribute(Value="DONE")]
        DONE,
    }
    
    /// <remarks/>
    public enum Enum
    {
        
        /// <remarks/>
        [EnumMemberAttribute(Value="1")]
        _1,
        
        /// <remarks/>
        [EnumMemberAttribute(Value="2")]
        _2,
        
        /// <remarks/>
        [EnumMemberAttribute(Value="3")]
        _3,
        
        /// <remarks/>
        [EnumMemberAttribute(Value="4")]
        _4,
        
        /// <remarks/>
        [EnumMemberAttribute(Value="5")]
        _5,
        
        /// <remarks/>
        [EnumMemberAttribute(Value="6")]
        _6,
        
        /// <remarks/>
        [EnumMemberAttribute(Value="7")]
        _7,

        /// <remarks/>
        [EnumMemberAttribute(Value="8")]
        _8,

        /// <remarks/>
        [EnumMemberAttribute(Value="9")]
        _9,
    }
    
    /// <remarks/>
    public enum Enum2
    {
        
        /// <remarks/>
        [EnumMemberAttribute(Value="1")]
        _1,
        
        /// <remarks/>
        [EnumMemberAttribute(Value="2")]
        _2,
        
        /// <remarks/>
        [EnumMemberAttribute(Value="3")]
        _3,
        
        /// <remarks/>
        [EnumMemberAttribute(Value="4")]
        _4,
        
        /// <remarks/>
        [EnumMemberAttribute(Value="5")]
        _5,
        
        /// <remarks/>
        [EnumMemberAttribute(Value="6")]
        _6,
        
        /// <remarks/>
        [EnumMemberAttribute(Value="7")]
        _7,
        
        /// <remarks/>
        [EnumMemberAttribute(Value="8")]
        _8,
        
        /// <remarks/>
        [EnumMemberAttribute(Value="9")]
        _9,
        
        /// <remarks/>
        [EnumMemberAttribute(Value="10")]
        _10,
        
        /// <remarks/>
        [EnumMemberAttribute(Value="11")]
        _11,
        
        /// <remarks/>
        [EnumMemberAttribute(Value="12")]
        _12,
        
        /// <remarks/>
        [EnumMemberAttribute(Value="13")]
        _13,
        
        /// <remarks/>
        [EnumMemberAttribute(Value="14")]
        _14,
        
        /// <remarks/>
        [EnumMemberAttribute(Value="15")]
        _15,
        
        /// <remarks/>
        [EnumMemberAttribute(Value="16")]
        _16,
        
        /// <remarks/>
        [EnumMemberAttribute(Value="17")]
        _17,
        
        /// <remarks/>
        [EnumMemberAttribute(Value="18")]
        _18,
        
        /// <remarks/>
        [EnumMemberAttribute(Value="19")]
        _19,
        
        /// <remarks/>
        [EnumMemberAttribute(Value="20")]
        _20,
        
        /// <remarks/>
        [EnumMemberAttribute(Value="21")]
        _21,
        
        /// <remarks/>
        [EnumMemberAttribute(Value="22")]
        _22,
        
        /// <remarks/>
        [EnumMemberAttribute(Value="23")]
        _23,
        
        /// <remarks/>
        [EnumMemberAttribute(Value="24")]
        _24,
        
        /// <remarks/>
        [EnumMemberAttribute(Value="25")]
        _25,
    }

    /// <summary>
    /// PLANNED is declared first and so has underlying value 0, which is what default(EttnStatus)
    /// and any never-assigned field read as; an unset status therefore looks the same as PLANNED.
    /// CANCELED shares its text with RefdocStatus.CANCELED, but the numbers differ (4 here, 2
    /// there), so converting between the two types through int changes the meaning and they should
    /// be matched by text.
    /// </summary>
    public enum EttnStatus
    {
        /// <remarks/>
        [EnumMemberAttribute(Value="PLANNED")]
        PLANNED,
        
        /// <remarks/>
        [EnumMemberAttribute(Value="PICKUP")]
        PICKUP,
        
        /// <remarks/>
        [EnumMemberAttribute(Value="ONSTORAGE")]
        ONSTORAGE,
        
        /// <remarks/>
        [EnumMemberAttribute(Value="ARRIVAL")]
        ARRIVAL,
        
        /// <remarks/>
        [EnumMemberAttribute(Value="CANCELED")]
        CANCELED,
    }
    
    /// <remarks/>
    public enum EttnTypeEnum
    {
        
        /// <remarks/>
        [EnumMemberAttribute(Value="GENERIC")]
        GENERIC,
        
        /// <remarks/>
        [EnumMemberAttribute(Value="ALCOHOL")]
        ALCOHOL,
        
        /// <remarks/>
        [EnumMemberAttribute(Value="SPIRIT")]
        SPIRIT,
        
        /// <remarks/>
        [EnumMemberAttribute(Value="VKD")]
        VKD,
        
        /// <remarks/>
        [EnumMemberAttribute(Value="OIL")]
        OIL,
        
        /// <remarks/>
        [EnumMemberAttribute(Value="BREAD")]
        BREAD,
        
        /// <remarks/>
        [EnumMemberAttribute(Value="MILK")]
        MILK,
        
        /// <remarks/>
        [EnumMemberAttribute(Value="WOOD")]
        WOOD,
        
        /// <remarks/>
        [EnumMemberAttribute(Value="MEDICINES")]
        MEDICINES,
        
        /// <remarks/>
        [EnumMemberAttribute(Value="OTHER")]
        OTHER,
    }
    
    /// <remarks/>
    public enum IdentificationTypeEnum
    {
        /// <remarks/>
        [EnumMemberAttribute(Value="PASSPORT")]
        PASSPORT,
        
        /// <remarks/>
        [EnumMemberAttribute(Value="DRIVERS_LICENSE")]
        DRIVERS_LICENSE,
        
        /// <remarks/>
        [EnumMemberAttribute(Value="RNOKPP")]
        RNOKPP,
        
        /// <remarks/>
        [EnumMemberAttribute(Value="EDRPOU")]
        EDRPOU,
    }

    /// <remarks/>
    public enum TransportTypeEnum
    {
        
        /// <remarks/>
        [EnumMemberAttribute(Value="1")]
        _1,
        
        /// <remarks/>
        [EnumMemberAttribute(Value="2")]
        _2,
        
        /// <remarks/>
        [EnumMemberAttribute(Value="3")]
        _3,
        
        /// <remarks/>
        [EnumMemberAttribute(Value="4")]
        _4,
        
        /// <remarks/>
        [EnumMemberAttribute(Value="5")]
        _5,
        
        /// <remarks/>
        [EnumMemberAttribute(Value="6")]
        _6,
        
        /// <remarks/>
        [EnumMemberAttribute(Value="7")]
        _7,
        
        /// <remarks/>
        [EnumMemberAttribute(Value="8")]
        _8,
        
        /// <remarks/>
        [EnumMemberAttribute(Value="9")]
        _9,
        
        /// <remarks/>
        [EnumMemberAttribute(Value="1002")]
        _1002,
        
        /// <remarks/>
        [EnumMemberAttribute(Value="1003")]
        _1003,
        
        /// <remarks/>
        [EnumMemberAttribute(Value="1011")]
        _1011,
    }

    /// <summary>
    /// STORAGE also appears in ActorRole with the same text, yet it is 2 here and 5 there, so a
    /// cast through int between PlaceType and ActorRole lands on an unrelated member. LOAD is the
    /// default value, so an unset place reads as a loading place.
    /// </summary>
    public enum PlaceType
    {
        /// <remarks/>
        [EnumMemberAttribute(Value="LOAD")]
        LOAD,
        
        /// <remarks/>
        [EnumMemberAttribute(Value="UNLOAD")]
        UNLOAD,
        
        /// <remarks/>
        [EnumMemberAttribute(Value="STORAGE")]
        STORAGE
    }

    /// <summary>
    /// ETTN is 0 and REFDOC is 1, so a default-initialized value reads as ETTN and cannot be told
    /// apart from one that was set on purpose. The text forms equal the member names, so ToString
    /// and Enum.Parse give the same strings as the attribute here.
    /// </summary>
    public enum DocumentEventEntityType
    {
        /// <remarks/>
        [EnumMemberAttribute(Value="ETTN")]
        ETTN,
        
        /// <remarks/>
        [EnumMemberAttribute(Value="REFDOC")]
        REFDOC,
    }

    /// <summary>
    /// PENDING_SIGNATURE is 0 and is what an unset status reads as; SIGNED is 1 and CANCELED is 2.
    /// The text forms equal the names, so name-based parsing and the attribute agree for every
    /// member of this type.
    /// </summary>
    public enum RefdocStatus
    {
        /// <remarks/>
        [EnumMemberAttribute(Value="PENDING_SIGNATURE")]
        PENDING_SIGNATURE,
        
        /// <remarks/>
        [EnumMemberAttribute(Value="SIGNED")]
        SIGNED,
        
        /// <remarks/>
        [EnumMemberAttribute(Value="CANCELED")]
        CANCELED,
    }

    /// <summary>
    /// The text forms 01.09 and 01.10 are not valid C# identifiers, so each name starts with an
    /// underscore and the dot becomes an underscore. Enum.Parse on the string 01.09 fails because
    /// no member has that name; only a serializer that reads EnumMemberAttribute maps that text to
    /// _01_09, whose underlying value is 0.
    /// </summary>
    public enum RefdocSubtypeDict
    {
        /// <remarks/>
        [EnumMemberAttribute(Value="01.09")]
        _01_09,

        /// <summary>
        /// Its underlying value is 1 while its text is 01.10; the attribute, not the name, supplies
        /// that text, so a new subtype inserted above this line would renumber it for any code that
        /// keeps the integer.
        /// </summary>
        [EnumMemberAttribute(Value="01.10")]
        _01_10,
    }

    /// <summary>
    /// OTHER also exists in EttnTypeEnum, where it is 9, while here it is 1, so values of the two
    /// types line up by text, not by number. ACT is 0 and is the default an unset field reads as.
    /// </summary>
    public enum RefdocTypeEnum
    {
        /// <remarks/>
        [EnumMemberAttribute(Value="ACT")]
        ACT,
        
        /// <remarks/>
        [EnumMemberAttribute(Value="OTHER")]
        OTHER,
    }

}
