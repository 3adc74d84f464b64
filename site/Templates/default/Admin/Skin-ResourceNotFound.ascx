<%@ Control Language="C#" %>
<div class="resourcenotfound">
  <h2>没有找到</h2>
  <p>您要查看的内容不存在或已被删除。</p>
</div>
