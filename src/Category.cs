/*
 * Holds one category record: its numeric key and its name.
 */
namespace TelmeTix
{
    using System;
    
    public class Category
    {
        public int CategoryId { get; set; }
        public string Name { get; set; }
    }
}
