/*
 * A single static database context that windows reach as Helper.DbContext.
 */
using LanvaNo.Context;

namespace LanvaNo
{
    public static class Helper
    {
        public static User19Context DbContext = new User19Context();
    }
}
