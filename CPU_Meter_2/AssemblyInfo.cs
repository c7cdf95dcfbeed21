using System;
using System.Runtime.CompilerServices;

namespace CPU_Meter_2
{
    public sealed class AuthorAttribute : System.Attribute
    {
        public AuthorAttribute(string text)
        {
        }
    }
    public sealed class Author_EmailId : System.Attribute
    {
        public Author_EmailId(string text)
        {
        }

    }
}
