/*
 * Holds one product question and its optional reply. Validating with the Refer rule set checks
 * only the asker's name, email and question. The Reply rule set checks only ReplyText, so each
 * side can be validated without the other.
 */
namespace Lanvoza.Comments.Components
{
    using System;
    using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;

    /// <summary>
    /// 商品咨询及其回复（Lanvoza_ProductConsultations）；前台提问按规则集 "Refer" 验证，后台回复按 "Reply" 验证
    /// </summary>
    public class ProductConsultationInfo
    {
        public int ConsultationId { get; set; }

        public int ProductId { get; set; }

        public int UserId { get; set; }

        [StringLengthValidator(1, 50, Ruleset = "Refer", MessageTemplate = "用户昵称不能为空，长度限制在50个字符以内")]
        public string UserName { get; set; }

        [RegexValidator("^([a-zA-Z\\.0-9_-])+@([a-zA-Z0-9_-])+((\\.[a-zA-Z0-9_-]{2,4}){1,2})$", Ruleset = "Refer", MessageTemplate = "邮箱格式不正确")]
        [StringLengthValidator(1, 256, Ruleset = "Refer", MessageTemplate = "邮箱不能为空，长度限制在256个字符以内")]
        public string UserEmail { get; set; }

        [StringLengthValidator(1, 300, Ruleset = "Refer", MessageTemplate = "咨询内容不能为空，长度限制在300个字符以内")]
        public string ConsultationText { get; set; }

        public DateTime ConsultationDate { get; set; }

        [StringLengthValidator(1, 300, Ruleset = "Reply", MessageTemplate = "回复内容不能为空，长度限制在300个字符以内")]
        public string ReplyText { get; set; }

        public DateTime? ReplyDate { get; set; }

        public int? ReplyUserId { get; set; }
    }
}
