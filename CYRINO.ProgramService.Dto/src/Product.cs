/*
 * Links a product, by its numeric id, URL and price, to a program through ProgramId.
 */
using System;

namespace CYRINO.ProgramService.Dto
{
    public class Product
    {
        public int ProductId { get; set; }
        public Guid ProgramId { get; set; }
        public string ProductUrl { get; set; }
        public double Price { get; set; }
    }
}
