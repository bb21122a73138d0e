/*
 * String constants for the purchase service's states and errors, its request kinds, and its
 * purchase results. Each value is made with nameof, so it is the constant's own name:
 * INIT_PURCHASE holds the text INIT_PURCHASE. Renaming a constant therefore also changes the text
 * it carries, which matters anywhere these values are compared with incoming strings.
 */
namespace PELRINO
{
    
    //支付的常亮定义
    public class PurchaseConstant
    {

        //服务相关
        public const string INIT_PURCHASE = nameof(INIT_PURCHASE);
        /// <summary>
        /// These are const, so their values are copied into calling code at compile time; callers
        /// in other assemblies keep the old text until they are rebuilt.
        /// </summary>
        public const string INIT_PURCHASE_SUCCEED = nameof(INIT_PURCHASE_SUCCEED);
        public const string PURCHASE_UNSUPPORT_SUB = nameof(PURCHASE_UNSUPPORT_SUB); //订阅支付
        public const string PURCHASE_QUERY_SUB_FAILED = nameof(PURCHASE_QUERY_SUB_FAILED); // 查询订阅商品失败
        public const string PURCHASE_UNSUPPORT_ERROR = nameof(PURCHASE_UNSUPPORT_ERROR); //不支持的支付
        public const string PURCHASE_QUERY_FINISH_ERROR = nameof(PURCHASE_QUERY_FINISH_ERROR); //查询未处理消费失败
        public const string SERVICE_TIMEOUT = nameof(SERVICE_TIMEOUT); //会话超时
        public const string FEATURE_NOT_SUPPORTED = nameof(FEATURE_NOT_SUPPORTED);//api不支持
        public const string SERVICE_DISCONNECTED = nameof(SERVICE_DISCONNECTED); // 服务断开连接
        public const string USER_CANCELED = nameof(USER_CANCELED); // 用户取消支付
        public const string SERVICE_UNAVAILABLE = nameof(SERVICE_UNAVAILABLE);// 服务不可用，与networks connection相关
        public const string BILLING_UNAVAILABLE = nameof(BILLING_UNAVAILABLE); // 计费不好用
        public const string ITEM_UNAVAILABLE = nameof(ITEM_UNAVAILABLE);  // 物品现在无法使用
        public const string DEVELOPER_ERROR = nameof(DEVELOPER_ERROR);// 这个错误通常是由于开发设置中的错误引起的，例如警告谷歌播放产品未配置，或者在下订单时你的应用程序没有布局
        public const string ERROR = nameof(ERROR); // 谷歌播放服务上发生了错误，请重试
        public const string ITEM_ALREADY_OWNED = nameof(ITEM_ALREADY_OWNED);//客户已经拥有产品
        public const string ITEM_NOT_OWNED = nameof(ITEM_NOT_OWNED); // 异常清理购买操作
        public const string PURCHASE_INVALID_SIGNATURE = nameof(PURCHASE_INVALID_SIGNATURE); //无效的签名
        public const string QUERY_FAILED = nameof(QUERY_FAILED); // 查询待处理的购买订单失败


        //获取类型
        public const string FETCH = nameof(FETCH); // 请求商品详情
        /// <summary>
        /// The request kinds follow the same rule: each value is exactly its upper-case name.
        /// </summary>
        public const string ACTION = nameof(ACTION); // 请求商品
        public const string DATA = nameof(DATA);// 请求已购买数据 
        
        
        //支付操作成功
        public const string PURCHASE_SUCCEED = nameof(PURCHASE_SUCCEED); //购买成功
        public const string PURCHASE_FAILED = nameof(PURCHASE_FAILED);  //购买失败
        public const string PURCHASE_RESTORE = nameof(PURCHASE_RESTORE); //自动恢复购买成功
        
    }
}
