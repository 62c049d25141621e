/*
 * Holds a subject, body and price, all as strings. Because price is not parsed here, any
 * arithmetic on it needs a conversion first.
 */
namespace Lantatix.Model 
{
    public class Items
    {
        public Items()
        { }
        public Items(string subject, string body, string price)
        {
            this.subject = subject;
            this.body = body;
            this.price = price;
        }


        public string subject { get; set; }

        public string body { get; set; }

        public string price { get; set; }

    }
}
