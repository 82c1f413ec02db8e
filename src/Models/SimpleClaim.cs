namespace JwtTools.Models
{
    /// <summary>
    /// One row of the claims grid. The grid generates its columns from these properties, in this
    /// order.
    /// </summary>
    public class SimpleClaim
    {
        public string Type { get; set; }

        public string Value { get; set; }

        public string Description { get; set; }
    }
}
