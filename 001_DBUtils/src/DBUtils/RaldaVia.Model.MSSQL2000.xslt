<?xml version="1.0" encoding="utf-8"?>
<!-- Turns a DBStructure model (//Database) into a Transact-SQL script of one batch: the MsScript text,
     schemas, tables with columns and primary key, added, altered, converted and dropped columns,
     unique and check constraints, indexes, then foreign keys. Text columns are Unicode where the
     column, else the Database, says CharacterSet="Unicode". -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="text" encoding="utf-8"/>

  <xsl:template match="/">
    <xsl:apply-templates select="//Database"/>
  </xsl:template>

  <xsl:template match="Database">
    <xsl:if test="normalize-space(MsScript) != ''">
      <xsl:value-of select="MsScript"/>
      <xsl:text>&#10;</xsl:text>
    </xsl:if>
    <xsl:for-each select="Schemas/Schema/@Name | Tables/Table[@Schema != '' and @Schema != 'dbo' and not(@Schema = preceding-sibling::Table/@Schema)]/@Schema">
      <xsl:value-of select="concat('IF SCHEMA_ID(', &quot;'&quot;, ., &quot;'&quot;, ') IS NULL EXEC(', &quot;'CREATE SCHEMA [&quot;, ., &quot;]'&quot;, ');&#10;')"/>
    </xsl:for-each>
    <xsl:for-each select="Tables/Table/DropForeignKeys/ForeignKey">
      <xsl:variable name="t"><xsl:apply-templates select="../.." mode="name"/></xsl:variable>
      <xsl:if test="@CheckExisting = 1">
        <xsl:value-of select="concat('IF OBJECT_ID(', &quot;'&quot;, ../../@Schema, substring('.', 1, string-length(../../@Schema)), @Name, &quot;'&quot;, ') IS NOT NULL ')"/>
      </xsl:if>
      <xsl:value-of select="concat('ALTER TABLE ', $t, ' DROP CONSTRAINT [', @Name, '];&#10;')"/>
    </xsl:for-each>
    <xsl:apply-templates select="Tables/Table[Columns/Column]" mode="create"/>
    <xsl:apply-templates select="Tables/Table" mode="change"/>
    <xsl:apply-templates select="Tables/Table" mode="constraints"/>
    <xsl:apply-templates select="Tables/Table/ForeignKeys/ForeignKey"/>
  </xsl:template>

  <xsl:template match="Table" mode="name">
    <xsl:if test="@Schema != ''">[<xsl:value-of select="@Schema"/>].</xsl:if>[<xsl:value-of select="@Name"/>]</xsl:template>

  <!-- schema.table inside a quoted literal, for OBJECT_ID and COL_LENGTH. -->
  <xsl:template match="Table" mode="lit">
    <xsl:value-of select="concat(&quot;'&quot;, @Schema, substring('.', 1, string-length(@Schema)), @Name, &quot;'&quot;)"/>
  </xsl:template>

  <!-- A quoted literal, each ' doubled. -->
  <xsl:template name="lit">
    <xsl:param name="s"/>
    <xsl:param name="open" select="true()"/>
    <xsl:if test="$open">'</xsl:if>
    <xsl:choose>
      <xsl:when test="contains($s, &quot;'&quot;)">
        <xsl:value-of select="substring-before($s, &quot;'&quot;)"/><xsl:text>''</xsl:text>
        <xsl:call-template name="lit">
          <xsl:with-param name="s" select="substring-after($s, &quot;'&quot;)"/>
          <xsl:with-param name="open" select="false()"/>
        </xsl:call-template>
      </xsl:when>
      <xsl:otherwise><xsl:value-of select="$s"/>'</xsl:otherwise>
    </xsl:choose>
  </xsl:template>

  <!-- The model's types (GenerateXml writes the metadata types) to SQL Server's; others pass as written. -->
  <xsl:template match="Column" mode="type">
    <xsl:variable name="t" select="@Type"/>
    <xsl:variable name="n">
      <xsl:if test="@CharacterSet = 'Unicode' or (not(@CharacterSet) and ancestor::Database/@CharacterSet = 'Unicode')">n</xsl:if>
    </xsl:variable>
    <xsl:variable name="len">
      <xsl:choose>
        <xsl:when test="@Length != '' and @Length != '-1'"><xsl:value-of select="@Length"/></xsl:when>
        <xsl:otherwise>max</xsl:otherwise>
      </xsl:choose>
    </xsl:variable>
    <xsl:choose>
      <xsl:when test="$t = 'date' or $t = 'datetime'">datetime</xsl:when>
      <xsl:when test="$t = 'byte'">tinyint</xsl:when>
      <xsl:when test="$t = 'decimal' and @Precision != ''">decimal(<xsl:value-of select="@Precision"/>,<xsl:value-of select="@Scale"/>)</xsl:when>
      <xsl:when test="$t = 'bool' or $t = 'boolean'">bit</xsl:when>
      <xsl:when test="$t = 'binary'">varbinary(max)</xsl:when>
      <xsl:when test="$t = 'text'"><xsl:value-of select="$n"/>text</xsl:when>
      <xsl:when test="$t = 'char'"><xsl:value-of select="concat($n, 'char(', $len, ')')"/></xsl:when>
      <xsl:when test="$t = 'varchar' or $t = 'string'"><xsl:value-of select="concat($n, 'varchar(', $len, ')')"/></xsl:when>
      <xsl:when test="$t = 'variant'">sql_variant</xsl:when>
      <xsl:when test="$t = 'guid' or $t = 'GUID'">uniqueidentifier</xsl:when>
      <xsl:otherwise><xsl:value-of select="$t"/></xsl:otherwise>
    </xsl:choose>
  </xsl:template>

  <!-- [name] type [IDENTITY] NULL|NOT NULL [DEFAULT]; fill names the default that fills existing rows. -->
  <xsl:template match="Column" mode="def">
    <xsl:param name="fill"/>
    <xsl:text>[</xsl:text><xsl:value-of select="@Name"/><xsl:text>] </xsl:text>
    <xsl:apply-templates select="." mode="type"/>
    <xsl:if test="@Identity = 1"> IDENTITY(1,1)</xsl:if>
    <xsl:choose>
      <xsl:when test="@IsNullable = 1"> NULL</xsl:when>
      <xsl:otherwise> NOT NULL</xsl:otherwise>
    </xsl:choose>
    <xsl:choose>
      <xsl:when test="DefaultConstraint">
        <xsl:value-of select="concat(' CONSTRAINT [', DefaultConstraint/@Name, '] DEFAULT ')"/>
        <xsl:call-template name="lit"><xsl:with-param name="s" select="DefaultConstraint/Value"/></xsl:call-template>
      </xsl:when>
      <xsl:when test="$fill != ''">
        <xsl:value-of select="concat(' CONSTRAINT [', $fill, '] DEFAULT ')"/>
        <xsl:call-template name="lit"><xsl:with-param name="s" select="@DefaultValue"/></xsl:call-template>
      </xsl:when>
    </xsl:choose>
  </xsl:template>

  <xsl:template match="Column" mode="comment">
    <xsl:if test="@Comment != ''">
      <xsl:text>EXEC sp_addextendedproperty 'MS_Description', </xsl:text>
      <xsl:call-template name="lit"><xsl:with-param name="s" select="@Comment"/></xsl:call-template>
      <xsl:variable name="s" select="../../@Schema"/>
      <xsl:value-of select="concat(&quot;, 'schema', '&quot;, $s, substring('dbo', 1, 3 * not($s != '')), &quot;', 'table', '&quot;, ../../@Name, &quot;', 'column', '&quot;, @Name, &quot;';&#10;&quot;)"/>
    </xsl:if>
  </xsl:template>

  <xsl:template match="Column" mode="list">
    <xsl:if test="position() > 1">, </xsl:if>[<xsl:value-of select="@Name"/>]<xsl:if test="@Sorting = 'ASC' or @Sorting = 'DESC'"><xsl:value-of select="concat(' ', @Sorting)"/></xsl:if>
  </xsl:template>

  <xsl:template match="Table" mode="create">
    <xsl:text>IF OBJECT_ID(</xsl:text><xsl:apply-templates select="." mode="lit"/><xsl:text>, 'U') IS NULL CREATE TABLE </xsl:text>
    <xsl:apply-templates select="." mode="name"/><xsl:text> (&#10;</xsl:text>
    <xsl:for-each select="Columns/Column">
      <xsl:text>  </xsl:text><xsl:apply-templates select="." mode="def"/>
      <xsl:if test="position() != last() or ../../PrimaryKey/Column">,</xsl:if><xsl:text>&#10;</xsl:text>
    </xsl:for-each>
    <xsl:for-each select="PrimaryKey[Column]">
      <xsl:value-of select="concat('  CONSTRAINT [', @Name, '] PRIMARY KEY ')"/>
      <xsl:if test="@Clustered != 1">NON</xsl:if>
      <xsl:text>CLUSTERED (</xsl:text>
      <xsl:apply-templates select="Column" mode="list"/>
      <xsl:text>)&#10;</xsl:text>
    </xsl:for-each>
    <xsl:text>);&#10;</xsl:text>
    <xsl:apply-templates select="Columns/Column" mode="comment"/>
  </xsl:template>

  <xsl:template match="Table" mode="change">
    <xsl:variable name="t"><xsl:apply-templates select="." mode="name"/></xsl:variable>
    <xsl:variable name="tl"><xsl:apply-templates select="." mode="lit"/></xsl:variable>
    <xsl:for-each select="AddColumns/Column">
      <!-- A required column with no default gets its DefaultValue for the rows already there, then loses it. -->
      <xsl:variable name="fill">
        <xsl:if test="@IsNullable != 1 and not(DefaultConstraint) and @DefaultValue != ''">
          <xsl:value-of select="concat('DF_', ../../@Name, '_', @Name)"/>
        </xsl:if>
      </xsl:variable>
      <xsl:if test="@CheckExisting = 1">
        <xsl:value-of select="concat('IF COL_LENGTH(', $tl, &quot;, '&quot;, @Name, &quot;') IS NULL &quot;)"/>
      </xsl:if>
      <xsl:value-of select="concat('ALTER TABLE ', $t, ' ADD ')"/>
      <xsl:apply-templates select="." mode="def"><xsl:with-param name="fill" select="$fill"/></xsl:apply-templates>
      <xsl:text>;&#10;</xsl:text>
      <xsl:if test="$fill != ''">
        <xsl:value-of select="concat('ALTER TABLE ', $t, ' DROP CONSTRAINT [', $fill, '];&#10;')"/>
      </xsl:if>
      <xsl:apply-templates select="." mode="comment"/>
    </xsl:for-each>
    <xsl:for-each select="AlterColumns/Column">
      <xsl:variable name="c" select="concat('[', @Name, ']')"/>
      <xsl:if test="@IsNullable != 1 and @DefaultValue != ''">
        <xsl:value-of select="concat('UPDATE ', $t, ' SET ', $c, ' = ')"/>
        <xsl:call-template name="lit"><xsl:with-param name="s" select="@DefaultValue"/></xsl:call-template>
        <xsl:value-of select="concat(' WHERE ', $c, ' IS NULL;&#10;')"/>
      </xsl:if>
      <xsl:value-of select="concat('ALTER TABLE ', $t, ' ALTER COLUMN ', $c, ' ')"/>
      <xsl:apply-templates select="." mode="type"/>
      <xsl:choose>
        <xsl:when test="@IsNullable = 1"> NULL</xsl:when>
        <xsl:otherwise> NOT NULL</xsl:otherwise>
      </xsl:choose>
      <xsl:text>;&#10;</xsl:text>
      <xsl:if test="DefaultConstraint">
        <xsl:value-of select="concat('ALTER TABLE ', $t, ' ADD CONSTRAINT [', DefaultConstraint/@Name, '] DEFAULT ')"/>
        <xsl:call-template name="lit"><xsl:with-param name="s" select="DefaultConstraint/Value"/></xsl:call-template>
        <xsl:value-of select="concat(' FOR ', $c, ';&#10;')"/>
      </xsl:if>
    </xsl:for-each>
    <!-- The values move to the reference table named by Name (its key and Value columns, as
         GenerateXml builds it); the column then holds their keys. Statements that name the new
         column run through EXEC, so the batch compiles before the column exists. -->
    <xsl:for-each select="ConvertsToRefTable/ConvertToRefTable">
      <xsl:variable name="col" select="Column/@Name"/>
      <xsl:variable name="fk" select="../../ForeignKeys/ForeignKey[@Column = $col]"/>
      <xsl:variable name="r">
        <xsl:if test="$fk/@TableSchema != ''">[<xsl:value-of select="$fk/@TableSchema"/>].</xsl:if>[<xsl:value-of select="@Name"/>]</xsl:variable>
      <xsl:variable name="c" select="concat('[', $col, ']')"/>
      <xsl:variable name="tmp" select="concat('[', $col, '_ref]')"/>
      <xsl:value-of select="concat('INSERT INTO ', $r, ' ([Value]) SELECT DISTINCT x.', $c, ' FROM ', $t, ' x WHERE x.', $c,
        ' IS NOT NULL AND NOT EXISTS (SELECT 1 FROM ', $r, ' y WHERE y.[Value] = x.', $c, ');&#10;')"/>
      <xsl:value-of select="concat('ALTER TABLE ', $t, ' ADD ', $tmp, ' int NULL;&#10;')"/>
      <xsl:value-of select="concat(&quot;EXEC('UPDATE x SET &quot;, $tmp, ' = y.[', $fk/@TableColumn, '] FROM ', $t, ' x JOIN ', $r, ' y ON y.[Value] = x.', $c, &quot;');&#10;&quot;)"/>
      <xsl:value-of select="concat('ALTER TABLE ', $t, ' DROP COLUMN ', $c, ';&#10;')"/>
      <xsl:value-of select="concat('EXEC sp_rename ', substring($tl, 1, string-length($tl) - 1), '.', $col, &quot;_ref', '&quot;, $col, &quot;', 'COLUMN';&#10;&quot;)"/>
      <xsl:if test="Column/@IsNullable != 1">
        <xsl:value-of select="concat(&quot;EXEC('ALTER TABLE &quot;, $t, ' ALTER COLUMN ', $c, &quot; int NOT NULL');&#10;&quot;)"/>
      </xsl:if>
    </xsl:for-each>
    <xsl:for-each select="DropColumns/Column">
      <xsl:if test="@CheckExisting = 1">
        <xsl:value-of select="concat('IF COL_LENGTH(', $tl, &quot;, '&quot;, @Name, &quot;') IS NOT NULL &quot;)"/>
      </xsl:if>
      <xsl:value-of select="concat('ALTER TABLE ', $t, ' DROP COLUMN [', @Name, '];&#10;')"/>
    </xsl:for-each>
  </xsl:template>

  <xsl:template match="Table" mode="constraints">
    <xsl:variable name="t"><xsl:apply-templates select="." mode="name"/></xsl:variable>
    <xsl:variable name="tl"><xsl:apply-templates select="." mode="lit"/></xsl:variable>
    <!-- A nullable column is unique among its non-NULL values only: a filtered unique index. -->
    <xsl:for-each select="UniqueConstraints/UniqueConstraint">
      <xsl:choose>
        <xsl:when test="@IsColumnNullable = 1">
          <xsl:value-of select="concat('CREATE UNIQUE NONCLUSTERED INDEX [', @Name, '] ON ', $t, ' (')"/>
          <xsl:apply-templates select="Column" mode="list"/>
          <xsl:text>) WHERE </xsl:text>
          <xsl:for-each select="Column"><xsl:if test="position() > 1"> AND </xsl:if>[<xsl:value-of select="@Name"/>] IS NOT NULL</xsl:for-each>
        </xsl:when>
        <xsl:otherwise>
          <xsl:value-of select="concat('ALTER TABLE ', $t, ' ADD CONSTRAINT [', @Name, '] UNIQUE (')"/>
          <xsl:apply-templates select="Column" mode="list"/>
          <xsl:text>)</xsl:text>
        </xsl:otherwise>
      </xsl:choose>
      <xsl:text>;&#10;</xsl:text>
    </xsl:for-each>
    <xsl:for-each select="CheckConstraints/CheckConstraint">
      <xsl:value-of select="concat('ALTER TABLE ', $t, ' ADD CONSTRAINT [', @Name, '] CHECK (', Value, ');&#10;')"/>
    </xsl:for-each>
    <xsl:for-each select="Indexes/Index">
      <xsl:if test="@CheckExisting = 1">
        <xsl:value-of select="concat('IF NOT EXISTS (SELECT * FROM sysindexes WHERE id = OBJECT_ID(', $tl, &quot;) AND name = '&quot;, @Name, &quot;') &quot;)"/>
      </xsl:if>
      <xsl:text>CREATE </xsl:text>
      <xsl:if test="@Unique = 1">UNIQUE </xsl:if>
      <xsl:if test="@Clustered != 1">NON</xsl:if>
      <xsl:value-of select="concat('CLUSTERED INDEX [', @Name, '] ON ', $t, ' (')"/>
      <xsl:apply-templates select="Column" mode="list"/>
      <xsl:text>)</xsl:text>
      <xsl:if test="IncludingColumn">
        <xsl:text> INCLUDE (</xsl:text>
        <xsl:for-each select="IncludingColumn"><xsl:if test="position() > 1">, </xsl:if>[<xsl:value-of select="@Name"/>]</xsl:for-each>
        <xsl:text>)</xsl:text>
      </xsl:if>
      <xsl:text>;&#10;</xsl:text>
    </xsl:for-each>
  </xsl:template>

  <xsl:template match="ForeignKey">
    <xsl:if test="@CheckExisting = 1">
      <xsl:value-of select="concat('IF OBJECT_ID(', &quot;'&quot;, ../../@Schema, substring('.', 1, string-length(../../@Schema)), @Name, &quot;'&quot;, ') IS NULL ')"/>
    </xsl:if>
    <xsl:text>ALTER TABLE </xsl:text><xsl:apply-templates select="../.." mode="name"/>
    <xsl:value-of select="concat(' ADD CONSTRAINT [', @Name, '] FOREIGN KEY ([', @Column, ']) REFERENCES ')"/>
    <xsl:if test="@TableSchema != ''">[<xsl:value-of select="@TableSchema"/>].</xsl:if>
    <xsl:value-of select="concat('[', @Table, '] ([', @TableColumn, '])')"/>
    <xsl:if test="@CascadeDelete = 1"> ON DELETE CASCADE</xsl:if>
    <xsl:if test="@CascadeUpdate = 1"> ON UPDATE CASCADE</xsl:if>
    <xsl:text>;&#10;</xsl:text>
  </xsl:template>
</xsl:stylesheet>
