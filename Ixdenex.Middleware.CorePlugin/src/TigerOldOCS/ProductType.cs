namespace Ixdenex.Middleware.CorePlugin.TigerOldOCS
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ProductType", Namespace="http://schemas.datacontract.org/2004/07/Tiger.Utility.Product")]
    public enum ProductType : int
    {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        all = 999,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        gallatra = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        tiger80 = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        tigerjb = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        tigerjz = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        tigerv19 = 8,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        tigerv45 = 9,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        tigerv26 = 11,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        tigerv25 = 12,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        tigerv21 = 13,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        tigerv29 = 14,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        tigerv22 = 15,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        fashion = 21,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        tigerv61 = 31,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        tigerv65 = 65,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        tigerv66 = 66,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        tigerv81 = 41,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        tigercy = 51,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        tigerv28 = 100,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        none = 99,
    }
}
